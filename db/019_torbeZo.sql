-- Clients et fidélité (019 : MetierClient, MetierMembre, MetierAdresses, MetierCarteClient, MetierTypeCarteClient, MetierParamCHAuto).
-- A charger après schema.sql (idempotent). Recherche des doublons : levenshtein (fuzzystrmatch) et unaccent.
CREATE EXTENSION IF NOT EXISTS fuzzystrmatch;
CREATE EXTENSION IF NOT EXISTS unaccent;

-- Pays : nom, code ISO (ex. fr-FR), formats des téléphones des membres (tel1, tel2) et des adresses (tel1, fax).
-- 001_LanveTo.sql crée la même table : chaque fichier la crée si elle manque et ajoute ses colonnes.
CREATE TABLE IF NOT EXISTS pays (
    no_pays bigint PRIMARY KEY,
    pays varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE pays ADD COLUMN IF NOT EXISTS codeiso varchar(10) NOT NULL DEFAULT '';
ALTER TABLE pays ADD COLUMN IF NOT EXISTS province varchar(100) NOT NULL DEFAULT '';
ALTER TABLE pays ADD COLUMN IF NOT EXISTS regextel1 varchar(200) NOT NULL DEFAULT '';
ALTER TABLE pays ADD COLUMN IF NOT EXISTS regextel2 varchar(200) NOT NULL DEFAULT '';
ALTER TABLE pays ADD COLUMN IF NOT EXISTS regexatel1 varchar(200) NOT NULL DEFAULT '';
ALTER TABLE pays ADD COLUMN IF NOT EXISTS regexafax varchar(200) NOT NULL DEFAULT '';

-- Villes géolocalisées.
CREATE TABLE IF NOT EXISTS code_postal (
    no_code_postal bigint PRIMARY KEY,
    code_poste varchar(20) NOT NULL DEFAULT '',
    ville varchar(100) NOT NULL DEFAULT '',
    lat numeric(10,6),
    lng numeric(10,6),
    bureau boolean NOT NULL DEFAULT false,
    no_pays bigint,
    quarantaine integer NOT NULL DEFAULT 0
);

-- Adresses : celle d'une famille (familleclient.no_adresses) ou d'un membre (no_membre).
CREATE TABLE IF NOT EXISTS adresses (
    no_adresses bigint PRIMARY KEY,
    no_membre bigint,
    no_pays bigint,
    typeadresse integer NOT NULL DEFAULT 0,
    libelle varchar(100) NOT NULL DEFAULT '',
    memo text NOT NULL DEFAULT '',
    adresse1 varchar(200) NOT NULL DEFAULT '',
    adresse2 varchar(200) NOT NULL DEFAULT '',
    adresse3 varchar(200) NOT NULL DEFAULT '',
    code_postal varchar(20) NOT NULL DEFAULT '',
    ville varchar(100) NOT NULL DEFAULT '',
    tel1 varchar(40) NOT NULL DEFAULT '',
    fax varchar(40) NOT NULL DEFAULT '',
    siret varchar(40) NOT NULL DEFAULT '',
    raisonsociale varchar(200) NOT NULL DEFAULT '',
    code_naf varchar(20) NOT NULL DEFAULT '',
    tva_intra varchar(40) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);

-- Familles de clients (foyers) : adresse, magasin, type de compte (bit 0) et de client (bits 1 à 4) ; code_barre donne la
-- première carte d'un client créé (ses points restent en mémoire : une colonne n_point ici rendrait ambiguë celle de carte).
CREATE TABLE IF NOT EXISTS familleclient (
    no_familleclient bigint PRIMARY KEY,
    no_adresses bigint,
    no_magasin bigint,
    date_create timestamp NOT NULL DEFAULT now(),
    flag integer NOT NULL DEFAULT 0,
    code_barre varchar(40),
    quarantaine integer NOT NULL DEFAULT 0
);

-- Membres d'une famille (chef : le client de la famille) ; flag bit 0 : exclu des mailings.
CREATE TABLE IF NOT EXISTS membre (
    no_membre bigint PRIMARY KEY,
    no_familleclient bigint,
    chef boolean NOT NULL DEFAULT false,
    ident varchar(20) NOT NULL DEFAULT '',
    nom varchar(100) NOT NULL DEFAULT '',
    prenom varchar(100) NOT NULL DEFAULT '',
    tel1 varchar(40) NOT NULL DEFAULT '',
    tel2 varchar(40) NOT NULL DEFAULT '',
    mail varchar(200) NOT NULL DEFAULT '',
    okmail boolean NOT NULL DEFAULT false,
    motdepasse varchar(100),
    sexe smallint NOT NULL DEFAULT 0,
    jj1 smallint NOT NULL DEFAULT 0, mm1 smallint NOT NULL DEFAULT 0, aa1 smallint NOT NULL DEFAULT 0,
    jj2 smallint NOT NULL DEFAULT 0, mm2 smallint NOT NULL DEFAULT 0, aa2 smallint NOT NULL DEFAULT 0,
    jj3 smallint NOT NULL DEFAULT 0, mm3 smallint NOT NULL DEFAULT 0, aa3 smallint NOT NULL DEFAULT 0,
    crit1 smallint NOT NULL DEFAULT 0, crit2 smallint NOT NULL DEFAULT 0, crit3 smallint NOT NULL DEFAULT 0,
    flag integer NOT NULL DEFAULT 0,
    memo text NOT NULL DEFAULT '',
    raisonsociale varchar(200),
    code_naf varchar(20),
    siret varchar(40),
    tva_intra varchar(40),
    comptedepart numeric(10,2),
    datecomptedepart date,
    no_type_carte bigint,
    quarantaine integer NOT NULL DEFAULT 0,
    t_lastmaj timestamp NOT NULL DEFAULT now()
);

-- Cumuls des comptes d'un membre et de sa famille (avoirs, crédits, arrhes, acomptes, bons et chèques cadeaux) : la fusion de deux
-- clients (020 FusionClient3, appelée par la tâche Fidelisa) les additionne.
ALTER TABLE membre ADD COLUMN IF NOT EXISTS t_totalavoir numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_totalcredit numeric(15,4) NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_totalarrhes numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_totalacompte numeric(15,4) NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_totalboncad numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_totalchcad numeric(15,4) NOT NULL DEFAULT 0;
ALTER TABLE familleclient ADD COLUMN IF NOT EXISTS t_totalavoir numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_totalcredit numeric(15,4) NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_totalarrhes numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_totalacompte numeric(15,4) NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_totalboncad numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_totalchcad numeric(15,4) NOT NULL DEFAULT 0;

-- Clés d'un membre dans d'autres systèmes, et paires de membres déclarées distinctes (pas des doublons).
CREATE TABLE IF NOT EXISTS cachemembre (
    no_cachemembre bigint PRIMARY KEY,
    no_membre bigint NOT NULL,
    prefix varchar(40) NOT NULL DEFAULT '',
    cle varchar(200) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS membrenotdouble (
    no_membrenotdouble bigint PRIMARY KEY,
    no_membre bigint NOT NULL,
    no_membredouble bigint NOT NULL,
    quarantaine integer NOT NULL DEFAULT 0
);

-- Codes (barres) et leur lien aux cartes ; un code écrit sans type est celui d'une carte (RepCommon TTypeDeCode.Client).
CREATE TABLE IF NOT EXISTS code (
    no_code bigint PRIMARY KEY,
    code varchar(40) NOT NULL DEFAULT '',
    type integer NOT NULL DEFAULT 4,
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE code ALTER COLUMN type SET DEFAULT 4;

-- Types de cartes : options (XML), magasins, sélecteurs d'articles cadeaux.
CREATE TABLE IF NOT EXISTS typecarte (
    no_typecarte bigint PRIMARY KEY,
    libelle varchar(100) NOT NULL DEFAULT '',
    paramobject text NOT NULL DEFAULT '',
    format_def_uid varchar(100),
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS cartemagasin (
    no_cartemagasin bigint PRIMARY KEY,
    no_typecarte bigint NOT NULL,
    no_magasin bigint NOT NULL,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS selecteur (
    no_selecteur bigint PRIMARY KEY,
    no_typecarte bigint NOT NULL,
    libelle varchar(100) NOT NULL DEFAULT '',
    paramselecteur text NOT NULL DEFAULT '',
    donnee numeric(12,2) NOT NULL DEFAULT 0,
    type integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);

-- Cartes des membres, leurs codes, leurs points à durée limitée, et l'historique de leurs compteurs.
CREATE TABLE IF NOT EXISTS carte (
    no_carte bigint PRIMARY KEY,
    no_membre bigint,
    no_typecarte bigint,
    date_emit date,
    date_validite date,
    date_passage date,
    n_article integer NOT NULL DEFAULT 0,
    n_passage integer NOT NULL DEFAULT 0,
    n_point integer NOT NULL DEFAULT 0,
    total_article integer NOT NULL DEFAULT 0,
    total_passage integer NOT NULL DEFAULT 0,
    vente numeric(12,2) NOT NULL DEFAULT 0,
    total_vente numeric(12,2) NOT NULL DEFAULT 0,
    montant_cadeaux numeric(12,2) NOT NULL DEFAULT 0,
    p_rem numeric(6,2) NOT NULL DEFAULT 0,
    flag integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS codecarte (
    no_codecarte bigint PRIMARY KEY,
    no_carte bigint NOT NULL,
    no_code bigint,
    type integer NOT NULL DEFAULT 4,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS cartepointflottant (
    no_cartepointflottant bigint PRIMARY KEY,
    no_carte bigint NOT NULL,
    datecreation timestamp NOT NULL DEFAULT now(),
    point integer NOT NULL DEFAULT 0,
    pointconso integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Utilisateur de l'historique d'un profil.
CREATE TABLE IF NOT EXISTS rev_user (
    no_rev_user bigint PRIMARY KEY,
    no_profil bigint NOT NULL UNIQUE
);
CREATE TABLE IF NOT EXISTS his_carte (
    no_his_carte bigint PRIMARY KEY,
    no_carte bigint NOT NULL,
    n_point integer NOT NULL DEFAULT 0,
    n_article integer NOT NULL DEFAULT 0,
    n_passage integer NOT NULL DEFAULT 0,
    vente numeric(12,2) NOT NULL DEFAULT 0,
    montant_cadeaux numeric(12,2) NOT NULL DEFAULT 0,
    typemodif integer NOT NULL DEFAULT 0,
    heure timestamp NOT NULL DEFAULT now(),
    no_rev_user bigint
);

-- Remises automatiques par paliers et leurs magasins.
CREATE TABLE IF NOT EXISTS paramchauto (
    no_paramchauto bigint PRIMARY KEY,
    libelle varchar(100) NOT NULL DEFAULT '',
    paramobject text NOT NULL DEFAULT '',
    datedebut date,
    datefin date,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS paramchautomagasin (
    no_paramchautomagasin bigint PRIMARY KEY,
    no_paramchauto bigint NOT NULL,
    no_magasin bigint NOT NULL,
    quarantaine integer NOT NULL DEFAULT 0
);

-- Données de départ : la France, l'utilisateur d'historique du profil administrateur.
INSERT INTO pays (no_pays, pays, codeiso) VALUES (16385, 'france', 'fr-FR') ON CONFLICT DO NOTHING;
INSERT INTO rev_user (no_rev_user, no_profil) VALUES (16385, 16385) ON CONFLICT DO NOTHING;
