/*
 * Tests of the customer module: creating customers with household, address and loyalty card, data
 * checks, phone number placement, moving members between households, duplicate search, card lookup
 * and changing a household's main address. Contexte opens a context for store 16385 and writes
 * default entry options into the user parameter dictionary. TypeCarte and Client build fixtures
 * through the business classes, while Famille and Chef read membership straight from the membre
 * table. Each test opens its own context and creates its own uniquely named rows.
 */
using System;
using System.Collections.Generic;
using global::RepCommon;
using global::RepGestionBase;
using global::TemplateObjet;
using global::TemplateObjet.ParamsControl;
using global::torbeZo;
using Xunit;
using Db = Tests.RepGestionBase.Db;

namespace Tests.torbeZo
{
    /// <summary>Jobs of 019 on PostgreSQL (db/019_torbeZo.sql): households, duplicates, loyalty cards, addresses.</summary>
    public class TorbeZoTests
    {
        /// <summary>
        /// Country number given to every address these tests save, except in the phone test, which
        /// creates its own country.
        /// </summary>
        private const long Pays = 16385;
        private static readonly ReplicationDaemon Daemon = new ReplicationDaemon(Db.Pool);
        private readonly ProgressTraitment Tt = new ProgressTraitment(logger.ULog.AppLog);

        /// <summary>Contexte du profil administrateur, avec les options de saisie des clients.</summary>
        private DisposableContexteReplicateur Contexte()
        {
            // Other tests' services (other processes) write these tables too: the engine of this process reads their numbers again.
            Db.RelireNumeros("typecarte", "familleclient", "adresses", "membre", "carte", "codecarte", "code", "cachemembre", "his_carte");
            DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(Tt, Daemon, "16385");
            // UserParams is cast to ParamsValues, so these defaults are set after Init and before
            // any customer is created. They show up in later loads: "M." comes back as "m.", and
            // mailing set to true gives TypeMailingMembre.Mailing.
            Dictionary<string, object> V = ((ParamsValues)Ctx.UserParams).Valeurs;
            V["IdentDefaut"] = "M.";
            V["SexeDefaut"] = Sexe.Homme;
            V["ParamsMailing"] = true;
            V["TypeCompteDefaut"] = TypeCompte.Vip_gold;
            return Ctx;
        }

        /// <summary>Type de carte à points (10 points au départ) d'un magasin de test.</summary>
        internal static long TypeCarte(ContexteMetier Ctx)
        {
            // ON CONFLICT DO NOTHING makes the store insert idempotent, so every call after the
            // first reuses store 99019.
            Db.Scalar("INSERT INTO magasin (no_magasin, code_magasin, nom, no_monnaies) VALUES (99019, 99019, 'Test 019', 1) ON CONFLICT DO NOTHING");
            MetierTypeCarteClient T = new MetierTypeCarteClient();
            T.SetTypeCarteLibelle("Points " + Db.Code());
            T.SetMagasin(new List<long> { 99019 });
            T.SetTypeCarte(global::torbeZo.TypeCarte.CartePoint);
            // Every new card of this type is expected to start with these 10 points.
            T.GetOptionPoint().PointDefaut = 10;
            T.GetOptionPoint().Declancheur = Declancheur.Aucun;
            // The check is asserted before saving, so invalid fixture data fails here rather than
            // inside Sauvegarde.
            Assert.Empty(T.ListCheckData(Ctx));
            T.Sauvegarde(Ctx, true);
            return T.GetTypeCarteNoTypeCarte();
        }

        /// <summary>Client enregistré (famille, adresse, membre chef et sa carte) ; rend son numéro de membre.</summary>
        private static long Client(ContexteMetier Ctx, long NoTypeCarte, string Nom, string Prenom, string Ville = "lyon")
        {
            // The check must be empty before saving. The returned Value throws if the save left no
            // member number.
            MetierClient C = MetierClient.CreateClient(Ctx);
            C.SetMembreNom(Nom);
            C.SetMembrePrenom(Prenom);
            C.SetAdressesAdresse1("1 rue de la gare");
            C.SetAdressesCodePostal("69001");
            C.SetAdressesVille(Ville);
            C.SetAdressesNoPays(Pays);
            C.SetFamilleClientNoMagasin(99019);
            C.SetNoTypeCarte(NoTypeCarte);
            Assert.Empty(C.ListCheckData(Ctx));
            C.Sauvegarde(Ctx);
            return C.GetMembreNoMembre().Value;
        }

        private static long Famille(long NoMembre) { return Convert.ToInt64(Db.Scalar("SELECT no_familleclient FROM membre WHERE no_membre = @p0", NoMembre)); }
        /// <summary>
        /// The direct cast requires the chef column to be a non-null boolean.
        /// </summary>
        private static bool Chef(long NoMembre) { return (bool)Db.Scalar("SELECT chef FROM membre WHERE no_membre = @p0", NoMembre); }

        [Fact]
        public void ClientIsCreatedWithItsCardAndLoadedBack()
        {
            using (DisposableContexteReplicateur Ctx = Contexte())
            {
                long No = Client(Ctx, TypeCarte(Ctx), "Martin " + Db.Code(), "Léa");
                MetierClient C = MetierClient.LoadFromClient(Ctx, No);
                // Loaded text comes back lowercased: "Léa" becomes "léa". The single card must
                // carry the 10 default points and exactly one history row.
                Assert.Equal("léa", C.GetMembrePrenom());
                Assert.Equal("lyon", C.GetAdressesVille());
                Assert.Equal("m.", C.GetMembreIdent());
                Assert.True(C.GetMembreChef());
                Assert.Equal(TypeMailingMembre.Mailing, C.GetMembreTypeMailingMembre());
                MetierCarteClient Carte = Assert.Single(C.GetCartes());
                Assert.Equal(10, Carte.GetCarteClientNPoint());
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT count(*) FROM his_carte WHERE no_carte = @p0", Carte.GetCarteNoCarte())));
            }
        }

        [Fact]
        public void ClientChecksReportMissingOrWrongData()
        {
            using (DisposableContexteReplicateur Ctx = Contexte())
            {
                MetierClient C = MetierClient.CreateClient(Ctx);
                // An empty customer fails with codes 1, 10 and 11. Once name, country, store and
                // card type are filled, codes 12, 21 and 22 remain. Setting a company name alone
                // switches the customer type to Entreprise.
                Assert.Equal(new List<int> { 1, 10, 11 }, C.ListCheckData(Ctx));
                C.SetMembreNom("Blanc");
                C.SetAdressesNoPays(Pays);
                C.SetFamilleClientNoMagasin(99019);
                C.SetNoTypeCarte(1);
                C.SetCodeBarre("2990000000012");
                C.SetMembreRaisonSocial("Acme");
                Assert.Equal(TypeClient.Entreprise, C.GetFamilleClientTypeClient());
                Assert.Equal(new List<int> { 12, 21, 22 }, C.ListCheckData(Ctx));
            }
        }

        [Fact]
        public void LandlineTypedInTheMobileFieldIsMovedToTheLandlineField()
        {
            using (DisposableContexteReplicateur Ctx = Contexte())
            {
                // Creates a country of its own with two phone patterns: 06 or 07 followed by 8
                // digits, and 01 to 05 followed by 8 digits. "0145000000" matches only the second,
                // so the check must clear Tel1 and put the number in Tel2.
                long NoPays = 16384L * 900 + new Random().Next(1, 1000000);
                Db.Scalar("INSERT INTO pays (no_pays, pays, regextel1, regextel2) VALUES (@p0, @p1, '^0[67][0-9]{8}$', '^0[1-5][0-9]{8}$')", NoPays, "p" + Db.Code());
                MetierClient C = MetierClient.CreateClient(Ctx);
                C.SetMembreNom("Morel");
                C.SetAdressesNoPays(NoPays);
                C.SetFamilleClientNoMagasin(99019);
                C.SetNoTypeCarte(1);
                C.SetMembreTel1("0145000000");
                Assert.Empty(C.ListCheckData(Ctx));
                Assert.Equal("", C.GetMembreTel1());
                Assert.Equal("0145000000", C.GetMembreTel2());
            }
        }

        [Fact]
        public void MembersMoveBetweenHouseholds()
        {
            using (DisposableContexteReplicateur Ctx = Contexte())
            {
                long Type = TypeCarte(Ctx);
                long A = Client(Ctx, Type, "Durand " + Db.Code(), "Paul"), B = Client(Ctx, Type, "Durand " + Db.Code(), "Anne");
                // B joins A's household as a non-head member. ToChef then makes B the head, and A
                // stops being head.
                MetierClient.ToMembre(Ctx, B, A);
                Assert.Equal(Famille(A), Famille(B));
                Assert.False(Chef(B));

                MetierClient.ToChef(Ctx, B);
                Assert.True(Chef(B));
                Assert.False(Chef(A));

                // ToClient takes A out into a separate household where A is head. A's address is
                // still loaded, and B stays head of the old household.
                MetierClient.ToClient(Ctx, A);
                Assert.NotEqual(Famille(B), Famille(A));
                Assert.True(Chef(A));
                Assert.Equal("lyon", MetierClient.LoadFromClient(Ctx, A).GetAdressesVille());
                Assert.Equal(B, Convert.ToInt64(MetierClient.LoadChefFromFamille(Ctx, Famille(B)).GetMembreNoMembre()));
            }
        }

        [Fact]
        public void CloseNamesAreFoundAsDuplicates()
        {
            using (DisposableContexteReplicateur Ctx = Contexte())
            {
                long Type = TypeCarte(Ctx);
                string Ville = "v" + Db.Code();
                // A and B differ only in accents and case and share a city. C has A's name but
                // another city. Searching from A with the name and postal-code-and-city criteria
                // must return B, never A itself, and not C.
                long A = Client(Ctx, Type, "Lefèvre", "Éric", Ville), B = Client(Ctx, Type, "lefevre", "eric", Ville), C = Client(Ctx, Type, "Lefèvre", "Éric", "v" + Db.Code());
                List<long> Trouves = new List<long>();
                double Indice = 1;
                Ctx.SQLReader(MetierClient.CreateQuery(Ctx, A, MetierClient.RechercheCorrespondance.NomPrenom | MetierClient.RechercheCorrespondance.CodePostalVille), (global::RepGestionSQL.SQLReaderResult D) =>
                {
                    Trouves.Add(D.DataReader.GetInt64(0));
                    // For B's row, column 1 is divided by column 2 as doubles. The test expects 0,
                    // so column 1 must be 0 for B.
                    if (D.DataReader.GetInt64(0) == B) Indice = (double)D.DataReader.GetInt32(1) / D.DataReader.GetInt32(2);
                });
                Assert.Contains(B, Trouves);
                Assert.DoesNotContain(C, Trouves);
                Assert.DoesNotContain(A, Trouves);
                Assert.Equal(0, Indice);
            }
        }

        [Fact]
        public void CardIsFoundByItsCodeAndChecked()
        {
            using (DisposableContexteReplicateur Ctx = Contexte())
            {
                long Type = TypeCarte(Ctx);
                long Membre = Client(Ctx, Type, "Petit " + Db.Code(), "Jean");
                // "29" followed by the tick count from its ninth digit onward. The card is saved
                // with "00" in front, but it must be found, and must store its code, without those
                // two zeros.
                string Code = "29" + DateTime.Now.Ticks.ToString().Substring(8);
                MetierCarteClient Carte = new MetierCarteClient();
                Carte.SetCarteClientNoTypeCarte(Ctx, Type);
                Carte.SetCarteClientNoMembre(Membre);
                Carte.SetCode("00" + Code);
                Assert.Empty(Carte.ListCheckData(Ctx));
                Carte.Sauvegarde(Ctx);

                MetierCarteClient Lue = Assert.Single(MetierCarteClient.LoadFromCarteClient(Ctx, CodeCarte: Code));
                Assert.Equal(Code, Lue.GetCodes()[0].Code);
                Assert.Equal(10, Lue.GetCarteClientNPoint());
                // The card is valid in 99019, the store its type was created for, and not in
                // 16385.
                Assert.True(Lue.IsCarteValide(99019, DateTime.Today));
                Assert.False(Lue.IsCarteValide(16385, DateTime.Today));
                // Two cards: the one Client created for the member and the one saved just above.
                Assert.Equal(2, MetierCarteClient.LoadFromCarteClient(Ctx, No_Membre: Membre).Count);
            }
        }

        [Fact]
        public void AddressBecomesTheHouseholdsMainAddress()
        {
            using (DisposableContexteReplicateur Ctx = Contexte())
            {
                long Membre = Client(Ctx, TypeCarte(Ctx), "Roux " + Db.Code(), "Marc");
                // The household's main address before the change, checked again after
                // EnPrincipale.
                long Ancienne = Convert.ToInt64(Db.Scalar("SELECT no_adresses FROM familleclient WHERE no_familleclient = @p0", Famille(Membre)));
                MetierAdresses A = new MetierAdresses();
                A.SetAdressesNoMembre(Membre);
                A.SetAdressesNoPays(Pays);
                A.SetAdressesAdresse1("2 place bellecour");
                A.SetAdressesCodePostal("69002");
                A.SetAdressesVille("lyon");
                A.SetAdressesTypeAdresse(TypeAdresses.Livraison);
                Assert.Empty(A.ListCheckData(Ctx));
                A.Sauvegarde(Ctx, true);
                long Nouvelle = A.GetAdressesNoAdresses().Value;
                Assert.Equal("2 place bellecour", MetierAdresses.LoadFromAdresses(Ctx, Nouvelle).GetAdressesAdresse1());

                // After the switch, the household points to the new address. The old address is
                // tied to the member, and the new one has no member number.
                MetierAdresses.EnPrincipale(Ctx, Nouvelle);
                Assert.Equal(Nouvelle, Convert.ToInt64(Db.Scalar("SELECT no_adresses FROM familleclient WHERE no_familleclient = @p0", Famille(Membre))));
                Assert.Equal(Membre, Convert.ToInt64(Db.Scalar("SELECT no_membre FROM adresses WHERE no_adresses = @p0", Ancienne)));
                Assert.Null(Db.Scalar("SELECT no_membre FROM adresses WHERE no_adresses = @p0", Nouvelle));
            }
        }
    }
}
