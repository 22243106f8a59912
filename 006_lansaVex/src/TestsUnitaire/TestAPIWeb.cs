/*
 * Integration tests that call the web service over the network through SplioUI, using settings
 * built once for the whole test assembly. Each test wraps its calls in try/catch and turns any
 * exception into Assert.Fail with the full exception text. A test therefore passes exactly when no
 * call throws, and none checks the values returned.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using lansaVex;
using System;

namespace TestsUnitaire
{
    [TestClass]
    public class TestAPIWeb
    {
        private static NetworkLayer.Utilitaires.CookieAwareWebClient cwc = new NetworkLayer.Utilitaires.CookieAwareWebClient();
        public static CronArgsSplio _CronArgsSplio = null;

        /// <summary>
        /// AssemblyInitialize runs once before any test in the assembly, so every test shares this
        /// settings object and its default DSN.
        /// </summary>
        [AssemblyInitialize()]
        public static void Classinit(TestContext context)
        {
            //Parametrage
            _CronArgsSplio = new CronArgsSplio();
            _CronArgsSplio.Univers = "exampleuniverse";
            _CronArgsSplio.CleAPI = "YOUR_API_KEY";         
        }

        [AssemblyCleanup()]
        public static void EndTest()
        {

        }

        [TestMethod]
        public void TestGetClient()
        {
            try
            {
                // Ecriture
                var API = new SplioUI(_CronArgsSplio);
                // Returns null when the server reports 404; the next line then throws, and the
                // catch fails the test.
                var club = API.GetContact("contact2@mail.example");

                club.lists = new lansaVex.SplioUI.lists[] { new SplioUI.lists("0") };
                club.email = "contact3@mail.example";
                // Passing the old address as ID makes SetContact PUT to that key while the body
                // carries the new email.
                API.SetContact(club, "contact2@mail.example");
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }

        [TestMethod]
        public void TestPutClient()
        {
            try
            {
                // Ecriture
                var API = new SplioUI(_CronArgsSplio);

                var club = new lansaVex.SplioUI.Contact();
                club.email = "contact2@mail.example";
                club.firstname = "john";
                club.lastname = "doe";
                club.lists = new lansaVex.SplioUI.lists[] { new SplioUI.lists("1") };
            
                // There is no id and no ID, so this POSTs a new contact.
                club = API.SetContact(club);
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }

        [TestMethod]
        public void TestMail()
        {
            try
            {
                // The result is discarded; only an exception from either call fails this test.
                TemplateObjet.API.FormatString.IsMail("sample.user.66@mail.example");

                System.Net.Mail.MailAddress add = new System.Net.Mail.MailAddress("jd.sample@samplehostfr");

            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }

        [TestMethod]
        public void TestGetAutre()
        {
            try
            {              
                var API = new SplioUI(_CronArgsSplio);
               API.GetLists();
              
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }

    }
}
