-- Tables of 020_norteRo's business objects (stock library) that its built code reads and writes; plain form, idempotent.

-- Banques (MetierBanque).
CREATE TABLE IF NOT EXISTS banque (
    no_banque bigint PRIMARY KEY,
    nom varchar(100) NOT NULL DEFAULT '',
    adresse1 varchar(100),
    adresse2 varchar(100),
    adresse3 varchar(100),
    code_postal varchar(20),
    ville varchar(100),
    no_pays bigint,
    quarantaine integer NOT NULL DEFAULT 0
);

-- Rayons, familles et sous-familles (MetierRayon, MetierFamille, MetierSousFamille ; recherche des codes QueVeuxTu).
-- Les tables sont créées par db/001_LanveTo.sql (chargé avant) ; ce fichier leur ajoute ses colonnes.
ALTER TABLE rayon ADD COLUMN IF NOT EXISTS hscode varchar(20);
ALTER TABLE famille ADD COLUMN IF NOT EXISTS hscode varchar(20);
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS code_sous_famille varchar(20) NOT NULL DEFAULT '';
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS hscode varchar(20);
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_groupe_taxe bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_saison bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_etiquette bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_gamme_prix bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_grille_taille bigint;

-- Définitions (MetierDefinitions : éditions, graphiques, rapports, briques, paramètres de browse en XML).
CREATE TABLE IF NOT EXISTS definitions (
    no_definitions bigint PRIMARY KEY,
    uid varchar(64) NOT NULL DEFAULT '',
    libelle varchar(200) NOT NULL DEFAULT '',
    revision integer NOT NULL DEFAULT 0,
    path varchar(200) NOT NULL DEFAULT '',
    category integer NOT NULL DEFAULT 1,
    md5 varchar(32) NOT NULL DEFAULT '',
    selector varchar(100) NOT NULL DEFAULT '',
    no_profil varchar(64),
    def text NOT NULL DEFAULT '',
    protected boolean NOT NULL DEFAULT false,
    enabled integer NOT NULL DEFAULT 1,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Définitions placées par un profil à un emplacement de l'écran (ListFiles forLocation).
CREATE TABLE IF NOT EXISTS mini_report_profil (
    no_definitions bigint NOT NULL REFERENCES definitions (no_definitions),
    no_profil varchar(64) NOT NULL,
    location varchar(100) NOT NULL
);

-- Profils (MetierProfil) : colonnes du métier en plus de celles du contrôle des connexions (schema.sql).
ALTER TABLE profil ADD COLUMN IF NOT EXISTS startprog varchar(200) NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS icon text NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS tel varchar(40) NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS poste varchar(40) NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS email varchar(200) NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS datafilters text NOT NULL DEFAULT '';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS outside_allowed integer NOT NULL DEFAULT 0;
ALTER TABLE profil ADD COLUMN IF NOT EXISTS type_prog integer NOT NULL DEFAULT 0;
ALTER TABLE profil ADD COLUMN IF NOT EXISTS no_sequencephoto bigint;
ALTER TABLE profil ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE profil ADD COLUMN IF NOT EXISTS work integer NOT NULL DEFAULT 0;
ALTER TABLE profil ADD COLUMN IF NOT EXISTS workhourstart time NOT NULL DEFAULT '08:00:00';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS workhourend time NOT NULL DEFAULT '21:59:59';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS workstrdays varchar(20) NOT NULL DEFAULT ',0,1,2,3,4,5,6,';
ALTER TABLE profil ADD COLUMN IF NOT EXISTS workstrmonths varchar(40) NOT NULL DEFAULT ',1,2,3,4,5,6,7,8,9,10,11,12,';

-- Paramètres propres à un profil, à un magasin, à un profil dans un magasin (MetierParametre).
CREATE TABLE IF NOT EXISTS params_profil (
    no_params_profil bigint PRIMARY KEY,
    no_profil bigint NOT NULL REFERENCES profil (no_profil),
    params_key varchar(100) NOT NULL,
    params_value text,
    flag integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS params_magasin (
    no_params_magasin bigint PRIMARY KEY,
    no_magasin bigint NOT NULL REFERENCES magasin (no_magasin),
    params_key varchar(100) NOT NULL,
    params_value text,
    flag integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS params_magasin_profil (
    no_params_magasin_profil bigint PRIMARY KEY,
    no_magasin bigint NOT NULL REFERENCES magasin (no_magasin),
    no_profil bigint NOT NULL REFERENCES profil (no_profil),
    params_key varchar(100) NOT NULL,
    params_value text,
    flag integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
