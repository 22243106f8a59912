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

-- Mouvements de stock (MetierMvt) : entête, mouvement par magasin (sens -1 sortie, +1 entrée), lignes par couleur de modèle,
-- détails par taille ; liens entre mouvements magasin ; commandes et réceptions liées ; fichiers de codes barres des transferts.
CREATE TABLE IF NOT EXISTS mvtent (
    no_mvtent bigint PRIMARY KEY, no_collection bigint, no_magasin bigint, no_fournisseur bigint, no_membre bigint,
    libelle varchar(200) NOT NULL DEFAULT '', textinfo text NOT NULL DEFAULT '', frais numeric(15,4) NOT NULL DEFAULT 0,
    coef_pa numeric(15,6) NOT NULL DEFAULT 1, parite numeric(15,6) NOT NULL DEFAULT 1, multi boolean NOT NULL DEFAULT false,
    tarification integer NOT NULL DEFAULT 0, autocoef boolean NOT NULL DEFAULT false, optionent integer NOT NULL DEFAULT 0,
    politiquedesaisie integer NOT NULL DEFAULT 0, politiqueprixboutique integer NOT NULL DEFAULT 0, politiqueprixcession integer NOT NULL DEFAULT 0,
    soustype integer NOT NULL DEFAULT 0, datevaleur timestamp, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS mvtmagasin (
    no_mvtmagasin bigint PRIMARY KEY, no_mvtent bigint, no_magasin bigint, no_magasinlien bigint, no_collection bigint,
    code_ent bigint, typeent integer NOT NULL DEFAULT 0, soustype integer NOT NULL DEFAULT 0, soustypeclone integer, sens integer NOT NULL DEFAULT 0,
    flag integer NOT NULL DEFAULT 0, maj integer NOT NULL DEFAULT 0, annulation boolean NOT NULL DEFAULT false, anciencode varchar(40) NOT NULL DEFAULT '',
    tag varchar(200) NOT NULL DEFAULT '', action boolean NOT NULL DEFAULT false, modifsens boolean NOT NULL DEFAULT false,
    coef_pa numeric(15,6) NOT NULL DEFAULT 1, datevaleur timestamp, datevalidation timestamp, t_dateoriginale timestamp NOT NULL DEFAULT now(),
    t_qt_cde integer NOT NULL DEFAULT 0, t_qt_mvtcde integer NOT NULL DEFAULT 0, t_qt_a integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
-- Lien entre deux mouvements magasin : ses clés étrangères en font une table de liens (InstInsertLienMagic).
CREATE TABLE IF NOT EXISTS mvtmagasinlien (no_mvtmagasinlien bigint, no_mvtmagasinref bigint REFERENCES mvtmagasin (no_mvtmagasin),
    no_mvtmagasinvers bigint REFERENCES mvtmagasin (no_mvtmagasin), tag varchar(200) NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS mvtlig (
    no_mvtlig bigint PRIMARY KEY, no_mvtmagasin bigint, no_critmod bigint, no_ligcde bigint, no_entcde bigint, code_ligne bigint, ligmulti bigint,
    flag integer NOT NULL DEFAULT 0, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS mvtdet (
    no_mvtdet bigint PRIMARY KEY, no_mvtlig bigint, no_article bigint, no_libtaille bigint, no_detcde bigint, ordre integer NOT NULL DEFAULT 0,
    qt_cde integer NOT NULL DEFAULT 0, qt_mvt integer NOT NULL DEFAULT 0, qt_mvtcde integer NOT NULL DEFAULT 0, qt_a integer NOT NULL DEFAULT 0,
    qt_ann integer NOT NULL DEFAULT 0, qt_liv integer NOT NULL DEFAULT 0, qtegratuite integer NOT NULL DEFAULT 0,
    pa numeric(15,4) NOT NULL DEFAULT 0, pa_hc numeric(15,4) NOT NULL DEFAULT 0, pv numeric(15,4) NOT NULL DEFAULT 0,
    paht numeric(15,4) NOT NULL DEFAULT 0, paht2 numeric(15,4) NOT NULL DEFAULT 0, pcf numeric(15,4) NOT NULL DEFAULT 0, pcf2 numeric(15,4) NOT NULL DEFAULT 0,
    pvht numeric(15,4) NOT NULL DEFAULT 0, pvht2 numeric(15,4) NOT NULL DEFAULT 0, pvttc numeric(15,4) NOT NULL DEFAULT 0, pvttc2 numeric(15,4) NOT NULL DEFAULT 0,
    manuel integer NOT NULL DEFAULT 0, tarification integer NOT NULL DEFAULT 0, metriqueqte integer NOT NULL DEFAULT 1, metriquepv integer NOT NULL DEFAULT 1,
    datevaleur timestamp, t_typeent integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS mvtdetdate (no_mvtdetdate bigint PRIMARY KEY, no_mvtdet bigint, qt_mvt integer NOT NULL DEFAULT 0, qt_mvtcde integer NOT NULL DEFAULT 0, datevaleur timestamp);
CREATE TABLE IF NOT EXISTS mvtcde (no_mvtcde bigint PRIMARY KEY, no_mvtent bigint, no_entcde bigint, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS mvtrec (no_mvtrec bigint PRIMARY KEY, no_mvtent bigint, no_entmvt bigint, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS enttrabar (no_enttrabar bigint PRIMARY KEY, libelle varchar(200) NOT NULL DEFAULT '', no_collection bigint, date timestamp,
    coef_pa numeric(15,6) NOT NULL DEFAULT 1, maj integer NOT NULL DEFAULT 0, soustype integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tracode (no_tracode bigint PRIMARY KEY, no_enttrabar bigint, code varchar(40) NOT NULL DEFAULT '', qte_d integer NOT NULL DEFAULT 0,
    qte_m integer NOT NULL DEFAULT 0, no_magasin bigint, no_magasinlien bigint, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
-- Chaque magasin a sa monnaie (MetierMvt la lit pour tous les magasins) : l'euro du magasin de départ par défaut.
INSERT INTO monnaies (no_monnaies, nom) VALUES (16384, 'Euro') ON CONFLICT DO NOTHING;
ALTER TABLE magasin ALTER COLUMN no_monnaies SET DEFAULT 16384;
UPDATE magasin SET no_monnaies = 16384 WHERE no_monnaies IS NULL;
-- Parités des monnaies par période (MetierMonnaiesParites, lues par MetierMvt quand il y a plusieurs monnaies).
CREATE TABLE IF NOT EXISTS parites (no_parites bigint PRIMARY KEY, no_monnaies bigint, date_debut timestamp, date_fin timestamp, date_validite timestamp,
    parite numeric(15,6) NOT NULL DEFAULT 1, flag integer NOT NULL DEFAULT 1, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE monnaies ADD COLUMN IF NOT EXISTS symbole varchar(10) NOT NULL DEFAULT '';
