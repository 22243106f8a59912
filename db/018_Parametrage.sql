-- 018 Parametrage: settings saved with neither a shop nor a profile (settings editor, ParamLocation.Bdd).
CREATE TABLE IF NOT EXISTS params_global (
    no_params_global bigint PRIMARY KEY,
    params_key varchar(100) NOT NULL,
    params_value text,
    flag integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);

-- Services de réplication (VisualRepConf, RepBrowseMem, TokenPlanner ; l'export du schéma).
CREATE TABLE IF NOT EXISTS rep_replicateur (
    no_rep_replicateur bigint PRIMARY KEY,
    no_magasin bigint,
    no_replicateur_maitre bigint,
    url varchar(200) NOT NULL DEFAULT '',
    port integer NOT NULL DEFAULT 3000,
    complete_name varchar(200) NOT NULL DEFAULT '',
    pem_certificate text NOT NULL DEFAULT '',
    repconf text NOT NULL DEFAULT '',
    extraconf text NOT NULL DEFAULT '',
    no_groupe_magasins bigint,
    action integer NOT NULL DEFAULT 0,
    snd_mark_medium timestamp NOT NULL DEFAULT now(),
    rcv_mark_medium timestamp NOT NULL DEFAULT now(),
    snd_mark_all timestamp NOT NULL DEFAULT now(),
    rcv_mark_all timestamp NOT NULL DEFAULT now(),
    last_synchro timestamp NOT NULL DEFAULT now(),
    synchro_a_faire varchar(30) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
-- Jetons de la licence par service (aucun sans licence), jetons voulus.
CREATE TABLE IF NOT EXISTS rep_token (
    uid varchar(100) PRIMARY KEY,
    no_rep_replicateur bigint,
    type integer NOT NULL DEFAULT 0,
    xml_def text NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS rep_wanted_token (
    no_rep_replicateur bigint,
    type integer NOT NULL DEFAULT 0,
    nb integer NOT NULL DEFAULT 0
);
-- Groupes de magasins.
CREATE TABLE IF NOT EXISTS groupe_magasins (
    no_groupe_magasins bigint PRIMARY KEY,
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS magasin_groupe (
    no_groupe_magasins bigint NOT NULL,
    no_magasin bigint NOT NULL,
    PRIMARY KEY (no_groupe_magasins, no_magasin)
);
-- Paramètres de la base (export du schéma).
CREATE TABLE IF NOT EXISTS params_base (
    no_params_base bigint PRIMARY KEY,
    params_key varchar(100) NOT NULL,
    params_value text,
    flag integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Colonnes que l'export du schéma lit.
ALTER TABLE societe ADD COLUMN IF NOT EXISTS no_pays bigint;
ALTER TABLE societe ADD COLUMN IF NOT EXISTS no_sequencephoto bigint;
ALTER TABLE societe ADD COLUMN IF NOT EXISTS adresse1 varchar(100) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS adresse2 varchar(100) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS adresse3 varchar(100) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS code_postal varchar(20) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS ville varchar(100) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS tel1 varchar(40) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS fax varchar(40) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS date_exercice timestamp NOT NULL DEFAULT '2000-01-01';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS ordrecheque varchar(100) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS mail1 varchar(200) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS web1 varchar(200) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_double_monnaie bigint;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS tel1 varchar(40) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS tel2 varchar(40) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS tel3 varchar(40) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS fax varchar(40) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS mail1 varchar(200) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS web1 varchar(200) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE profil ADD COLUMN IF NOT EXISTS sqlpoint varchar(100) NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS workstrdays varchar(100) NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS workstrmonths varchar(100) NOT NULL DEFAULT '';
ALTER TABLE groupe_profils ADD COLUMN IF NOT EXISTS groupname varchar(100) NOT NULL DEFAULT '';
ALTER TABLE groupe_profils_composition ADD COLUMN IF NOT EXISTS actif boolean NOT NULL DEFAULT true;
ALTER TABLE monnaies ADD COLUMN IF NOT EXISTS symbole varchar(10) NOT NULL DEFAULT '';
ALTER TABLE monnaies ADD COLUMN IF NOT EXISTS code_int varchar(10) NOT NULL DEFAULT '';
ALTER TABLE monnaies ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE params_magasin ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE params_magasin_profil ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE params_profil ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;

-- Applications externes jumelées à un profil (Jumelage : AppAssociations, ParamAssociation ; le service confirme le jumelage).
CREATE SEQUENCE IF NOT EXISTS app_externe_no_app_externe_seq;
CREATE TABLE IF NOT EXISTS app_externe (
    no_app_externe bigint PRIMARY KEY DEFAULT nextval('app_externe_no_app_externe_seq'),
    nom varchar(100) NOT NULL DEFAULT '',
    type_application integer NOT NULL DEFAULT 0,
    no_profil bigint,
    status integer NOT NULL DEFAULT 1,
    association_date timestamp,
    guid varchar(64) NOT NULL DEFAULT '',
    code_pin integer NOT NULL DEFAULT 0,
    options text,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Groupe de magasins du fichier client d'un service (VisualRepRecord).
ALTER TABLE rep_replicateur ADD COLUMN IF NOT EXISTS no_groupe_magasins_cli bigint;
