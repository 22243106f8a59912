/*
 * Enumerates keys such as ident, nom, mail, photo and datemaj; all are lowercase except Fax and
 * Md5.
 */
using RepGestionBase;

namespace torbeZo
{
    public enum Post
    {
        ident, nom, prenom, tel1, tel2, sex, jj1, jj2, jj3, mm1, mm2, mm3, aa1, aa2, aa3, crit1, crit2, crit3,
        mail, motdepasse, typemailingmembre, adresse1, adresse2, adresse3, codepostal, ville, tel3, Fax,
        pays, datecreateclient, Md5, sizephoto, photo, datevalidite, datecreation, p100, code, nbcode, datemaj
    }

}
