-- 006_lansaVex: points de reprise de l'export Splio (internaldatas), colonnes des magasins, sociétés, membres et ventes que l'export lit.
CREATE TABLE IF NOT EXISTS internaldatas (
    data_name varchar(100) PRIMARY KEY,
    data_value text
);
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS jourouverture integer NOT NULL DEFAULT 127;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS horaires varchar(255) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS t_lastmodif timestamp NOT NULL DEFAULT now();
ALTER TABLE societe ADD COLUMN IF NOT EXISTS siret varchar(20) NOT NULL DEFAULT '';
ALTER TABLE societe ADD COLUMN IF NOT EXISTS code_naf varchar(10) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS bon (
    no_bon bigint PRIMARY KEY,
    no_membre bigint,
    montant numeric NOT NULL DEFAULT 0,
    date_validite date,
    date_retour date,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS entvte (
    no_entvte bigint PRIMARY KEY,
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS no_magasin bigint;
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS no_carte bigint;
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS date_vte timestamp NOT NULL DEFAULT now();
CREATE TABLE IF NOT EXISTS reglement (
    no_reglement bigint PRIMARY KEY,
    type_reg varchar(10) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS modreg (
    no_modreg bigint PRIMARY KEY,
    no_ligvte bigint,
    no_reglement bigint,
    rg numeric NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Colonnes des tables de 019 et 020 : ajoutées quand ces tables existent (ce fichier doit se charger après db/019_* et db/020*).
DO $$ BEGIN
IF to_regclass('membre') IS NOT NULL AND to_regclass('detvte') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE membre ADD COLUMN IF NOT EXISTS t_lastmodif timestamp NOT NULL DEFAULT now()';
    EXECUTE 'ALTER TABLE adresses ADD COLUMN IF NOT EXISTS t_lastmaj timestamp';
    EXECUTE 'ALTER TABLE familleclient ADD COLUMN IF NOT EXISTS t_lastmaj timestamp';
    EXECUTE 'ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS no_entvte bigint';
    EXECUTE 'ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS pvtttc numeric NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS pv numeric NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS pvt numeric NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS tva numeric NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS remise numeric NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS t_lastmodif timestamp NOT NULL DEFAULT now()';
END IF;
END $$;
-- Adresse d'un magasin : du texte, vide plutôt que NULL (TacheSplio en découpe le code postal).
DO $$ BEGIN
IF to_regclass('magasin') IS NOT NULL THEN
    EXECUTE 'UPDATE magasin SET adresse1 = COALESCE(adresse1, ''''), adresse2 = COALESCE(adresse2, ''''), adresse3 = COALESCE(adresse3, ''''), code_postal = COALESCE(code_postal, ''''), ville = COALESCE(ville, '''') WHERE adresse1 IS NULL OR adresse2 IS NULL OR adresse3 IS NULL OR code_postal IS NULL OR ville IS NULL';
    EXECUTE 'ALTER TABLE magasin ALTER COLUMN adresse1 SET DEFAULT '''', ALTER COLUMN adresse2 SET DEFAULT '''', ALTER COLUMN adresse3 SET DEFAULT '''', ALTER COLUMN code_postal SET DEFAULT '''', ALTER COLUMN ville SET DEFAULT ''''';
END IF;
END $$;
