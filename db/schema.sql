-- Schéma PostgreSQL de la base du service : tables que le code construit lit et écrit, et données de départ.
-- Plain form: only the tables and columns the built code uses; loaded by .ci/setup-db.sh (idempotent).

-- File des opérations de réplication (022 : RepJob, Operation).
CREATE SEQUENCE IF NOT EXISTS operations_pk_id_seq;
CREATE SEQUENCE IF NOT EXISTS operations_op_id_seq;
CREATE SEQUENCE IF NOT EXISTS operations_oa_seq;
CREATE TABLE IF NOT EXISTS operations (
    pk_id bigint PRIMARY KEY,
    op_id bigint UNIQUE,
    oa bigint,
    priority integer NOT NULL DEFAULT 0,
    typeop integer NOT NULL DEFAULT 0,
    flag bigint NOT NULL DEFAULT 0,
    version double precision NOT NULL DEFAULT 0,
    typeoperation bigint NOT NULL DEFAULT 0,
    opsize integer NOT NULL DEFAULT 0,
    maj timestamp,
    date_insert timestamp,
    rs integer NOT NULL DEFAULT 0,
    no_magasins bigint[],
    instruction text NOT NULL DEFAULT '',
    erreur text
);

-- Plus grand numéro interne par table et plus grand code par type (022 : InstructionInsert, Operation).
CREATE TABLE IF NOT EXISTS maxtable (nomtable varchar(64) PRIMARY KEY, max_no_interne bigint NOT NULL);
CREATE TABLE IF NOT EXISTS maxcodebarre (type integer PRIMARY KEY, max_code varchar(64) NOT NULL);

-- Numéros venus d'un autre site et leur numéro local (022 : InstructionIU, RefXMLField).
CREATE TABLE IF NOT EXISTS mappage (
    nomtable varchar(64) NOT NULL,
    vno_interne varchar(64) NOT NULL,
    rno_interne varchar(64) NOT NULL,
    PRIMARY KEY (nomtable, vno_interne)
);

-- Magasins (022 : InstInsertMagasin, MagasinQuarantaine).
CREATE TABLE IF NOT EXISTS magasin (
    no_magasin bigint PRIMARY KEY,
    code_magasin integer NOT NULL DEFAULT 0,
    nom varchar(100) NOT NULL DEFAULT '',
    code_depot bigint,
    no_monnaies bigint,
    quarantaine integer NOT NULL DEFAULT 0,
    t_lastmodif timestamp NOT NULL DEFAULT now()
);

-- Profils de connexion (service : contrôle des connexions ; mot de passe "_" + MD5 hexadécimal).
CREATE TABLE IF NOT EXISTS profil (
    no_profil bigint PRIMARY KEY,
    utilisateur varchar(64) NOT NULL UNIQUE,
    password varchar(64) NOT NULL DEFAULT '',
    rights text NOT NULL DEFAULT '',
    no_magasin bigint REFERENCES magasin (no_magasin),
    quarantaine integer NOT NULL DEFAULT 0
);

-- Marques (une table de référence simple que les instructions écrivent).
CREATE TABLE IF NOT EXISTS marque (
    no_marque bigint PRIMARY KEY,
    code varchar(20) UNIQUE,
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);

-- Données de départ : un magasin (numéro interne du réplicateur 1), un profil administrateur (admin / admin).
INSERT INTO magasin (no_magasin, code_magasin, nom) VALUES (16385, 0, 'Magasin') ON CONFLICT DO NOTHING;
INSERT INTO profil (no_profil, utilisateur, password, rights, no_magasin)
    VALUES (16385, 'admin', '_21232F297A57A5A743894A0E4A801FC3', 'Right_Admin_System Right_Login', 16385) ON CONFLICT DO NOTHING;

-- Tâches planifiées du service (service : tâches cron des plug-ins ; 018 : VisualRepConf).
CREATE SEQUENCE IF NOT EXISTS crontab_no_crontab_seq;
CREATE TABLE IF NOT EXISTS crontab (
    no_crontab bigint PRIMARY KEY DEFAULT nextval('crontab_no_crontab_seq'),
    no_rep_replicateur bigint,
    libelle varchar(100) NOT NULL DEFAULT '',
    no_profil bigint REFERENCES profil (no_profil),
    minutes varchar(100) NOT NULL DEFAULT '*',
    heures varchar(100) NOT NULL DEFAULT '*',
    jom varchar(100) NOT NULL DEFAULT '*',
    mois varchar(100) NOT NULL DEFAULT '*',
    annee varchar(100) NOT NULL DEFAULT '*',
    jos varchar(100) NOT NULL DEFAULT '*',
    operation text NOT NULL DEFAULT '',
    args text NOT NULL DEFAULT '',
    options text NOT NULL DEFAULT '',
    lastexecution timestamp,
    nextexecution timestamp,
    quarantaine integer NOT NULL DEFAULT 0
);
