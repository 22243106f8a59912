-- 020's invoices (MetierFacture, automatic invoicing on the service's tick): the invoice, its sale lines, movements and
-- VAT rows, the revisions of the issuing shop or company (rev_entite), and the columns that invoicing reads on sales;
-- plain form, idempotent.
CREATE TABLE IF NOT EXISTS rev_entite (
    no_rev_entite bigint PRIMARY KEY,
    no_magasin bigint,
    no_societe bigint,
    no_pays bigint,
    code_entite varchar(20) NOT NULL DEFAULT '',
    nom varchar(100) NOT NULL DEFAULT '',
    raisonsociale varchar(100) NOT NULL DEFAULT '',
    adresse1 varchar(100) NOT NULL DEFAULT '',
    adresse2 varchar(100) NOT NULL DEFAULT '',
    adresse3 varchar(100) NOT NULL DEFAULT '',
    code_postal varchar(20) NOT NULL DEFAULT '',
    ville varchar(100) NOT NULL DEFAULT '',
    pays varchar(100) NOT NULL DEFAULT '',
    siret varchar(40) NOT NULL DEFAULT '',
    tva_intra varchar(40) NOT NULL DEFAULT '',
    code_naf varchar(20) NOT NULL DEFAULT '',
    tel1 varchar(40) NOT NULL DEFAULT '',
    fax varchar(40) NOT NULL DEFAULT '',
    mail1 varchar(100) NOT NULL DEFAULT '',
    symbole varchar(10) NOT NULL DEFAULT '',
    codefederal varchar(40) NOT NULL DEFAULT '',
    codeprovinciale varchar(40) NOT NULL DEFAULT '',
    codefsoc varchar(20) NOT NULL DEFAULT '',
    date_exercice timestamp,
    md5 varchar(40) NOT NULL DEFAULT '',
    date_modif timestamp NOT NULL DEFAULT now()
);
CREATE TABLE IF NOT EXISTS facture (
    no_facture bigint PRIMARY KEY,
    no_last_facture bigint,
    t_no_new_facture bigint,
    t_annulation boolean NOT NULL DEFAULT false,
    type integer NOT NULL DEFAULT 0,
    sens integer NOT NULL DEFAULT 1,
    no_membre bigint,
    no_familleclient bigint,
    no_magasin bigint,
    no_societe bigint,
    no_magasine bigint,
    no_societee bigint,
    no_rev_entite bigint,
    no_rev_client bigint,
    no_rev_profil bigint,
    codefsoc varchar(20) NOT NULL DEFAULT '',
    annee integer NOT NULL DEFAULT 0,
    codefacture bigint NOT NULL DEFAULT 0,
    date timestamp NOT NULL DEFAULT now(),
    datecreation timestamp,
    dateexigibilite timestamp,
    dateimpression timestamp,
    heure timestamp,
    note text NOT NULL DEFAULT '',
    n_ligne integer NOT NULL DEFAULT 0,
    nolien integer NOT NULL DEFAULT 0,
    t_nolien integer NOT NULL DEFAULT 0,
    ticket integer NOT NULL DEFAULT 0,
    pvtht numeric(14,4) NOT NULL DEFAULT 0,
    pvtttc numeric(14,4) NOT NULL DEFAULT 0,
    ecotaxeht numeric(14,4) NOT NULL DEFAULT 0,
    ecotaxettc numeric(14,4) NOT NULL DEFAULT 0,
    montantpartaux text NOT NULL DEFAULT '',
    modeecole boolean NOT NULL DEFAULT false,
    version bigint,
    action integer NOT NULL DEFAULT 0,
    signature text,
    ac_nom varchar(100) NOT NULL DEFAULT '',
    ac_raisonsociale varchar(100) NOT NULL DEFAULT '',
    ac_adresse1 varchar(100) NOT NULL DEFAULT '',
    ac_adresse2 varchar(100) NOT NULL DEFAULT '',
    ac_adresse3 varchar(100) NOT NULL DEFAULT '',
    ac_code_poste varchar(20) NOT NULL DEFAULT '',
    ac_ville varchar(100) NOT NULL DEFAULT '',
    ac_pays varchar(100) NOT NULL DEFAULT '',
    ac_siret varchar(40) NOT NULL DEFAULT '',
    ac_tva_intra varchar(40) NOT NULL DEFAULT '',
    ac_code_naf varchar(20) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS ligvtefacture (
    no_ligvtefacture bigint PRIMARY KEY,
    no_facture bigint NOT NULL REFERENCES facture (no_facture),
    no_ligvte bigint NOT NULL,
    no_magasin bigint
);
CREATE TABLE IF NOT EXISTS mvtmagasinfacture (
    no_mvtmagasinfacture bigint PRIMARY KEY,
    no_facture bigint NOT NULL REFERENCES facture (no_facture),
    no_mvtmagasin bigint NOT NULL,
    no_magasin bigint
);
CREATE TABLE IF NOT EXISTS tvafacture (
    no_tvafacture bigint PRIMARY KEY,
    no_facture bigint NOT NULL REFERENCES facture (no_facture),
    code_ligne integer NOT NULL DEFAULT 0,
    code_tva integer NOT NULL DEFAULT 0,
    taxe1 numeric(8,4) NOT NULL DEFAULT 0,
    tva numeric(14,4) NOT NULL DEFAULT 0,
    pvtht numeric(14,4) NOT NULL DEFAULT 0,
    pvtttc numeric(14,4) NOT NULL DEFAULT 0,
    remisettc numeric(14,4) NOT NULL DEFAULT 0,
    remiseht numeric(14,4) NOT NULL DEFAULT 0,
    remiseartttc numeric(14,4) NOT NULL DEFAULT 0,
    remiseartht numeric(14,4) NOT NULL DEFAULT 0,
    ecotaxeht numeric(14,4) NOT NULL DEFAULT 0,
    ecotaxettc numeric(14,4) NOT NULL DEFAULT 0
);
-- What invoicing reads of sales (a debit is a sale line on a member's card paid on account), shops and companies.
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS no_carte bigint;
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS no_ligvteann bigint;
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS modeecole boolean NOT NULL DEFAULT false;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS pvtht numeric(14,4) NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS pvtttc numeric(14,4) NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS taxe1 numeric(8,4) NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS code_tva integer NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS remiseht numeric(14,4) NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS remiseartttc numeric(14,4) NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS remiseartht numeric(14,4) NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS ecotaxeht numeric(14,4) NOT NULL DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS ecotaxettc numeric(14,4) NOT NULL DEFAULT 0;
ALTER TABLE reglement ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_rev_entite bigint;
ALTER TABLE societe ADD COLUMN IF NOT EXISTS no_rev_entite bigint;
ALTER TABLE societe ADD COLUMN IF NOT EXISTS codefsoc varchar(20) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS tva_intra varchar(40) NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS no_rev_user bigint;
