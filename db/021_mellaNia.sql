-- 021_mellaNia: import settings (référencier), links from a supplier's codes to the reference tables, imported files.
CREATE TABLE IF NOT EXISTS param_referencier (no_param_referencier bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', no_fournisseur bigint, donneexml text NOT NULL DEFAULT '');
CREATE TABLE IF NOT EXISTS ref_categorie1 (no_ref_categorie1 bigint PRIMARY KEY, no_categorie1 bigint NOT NULL, code_categorie1 varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_categorie1, no_param_referencier));
CREATE TABLE IF NOT EXISTS ref_categorie2 (no_ref_categorie2 bigint PRIMARY KEY, no_categorie2 bigint NOT NULL, code_categorie2 varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_categorie2, no_param_referencier));
CREATE TABLE IF NOT EXISTS ref_categorie3 (no_ref_categorie3 bigint PRIMARY KEY, no_categorie3 bigint NOT NULL, code_categorie3 varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_categorie3, no_param_referencier));
CREATE TABLE IF NOT EXISTS ref_categorie4 (no_ref_categorie4 bigint PRIMARY KEY, no_categorie4 bigint NOT NULL, code_categorie4 varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_categorie4, no_param_referencier));
CREATE TABLE IF NOT EXISTS ref_saison (no_ref_saison bigint PRIMARY KEY, no_saison bigint NOT NULL, code_saison varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_saison, no_param_referencier));
CREATE TABLE IF NOT EXISTS ref_collection (no_ref_collection bigint PRIMARY KEY, no_collection bigint NOT NULL, code_collection varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_collection, no_param_referencier));
CREATE TABLE IF NOT EXISTS ref_magasin (no_ref_magasin bigint PRIMARY KEY, no_magasin bigint NOT NULL, code_magasin varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_magasin, no_param_referencier));
CREATE TABLE IF NOT EXISTS controle_fichier (no_controle_fichier bigint PRIMARY KEY, no_param_referencier bigint, type_import varchar(50) NOT NULL DEFAULT '', fichier varchar(255) NOT NULL DEFAULT '', date_import timestamp);
CREATE TABLE IF NOT EXISTS ref_marque (no_ref_marque bigint PRIMARY KEY, no_marque bigint NOT NULL, code_marque varchar(50) NOT NULL, no_param_referencier bigint NOT NULL, UNIQUE (code_marque, no_param_referencier));
ALTER TABLE marque ADD COLUMN IF NOT EXISTS no_pays bigint;
CREATE TABLE IF NOT EXISTS colisgrille (no_colisgrille bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS colistaille (no_colistaille bigint PRIMARY KEY, no_colisgrille bigint, piece integer NOT NULL DEFAULT 0, ordre integer, codetaille varchar(40), libtaille varchar(40), quarantaine integer NOT NULL DEFAULT 0);
-- IMarque links a new brand to the supplier (InstInsLien): the link table's keys are its foreign keys, and the
-- link gets its own number from the table.
CREATE SEQUENCE IF NOT EXISTS lienfourmarque_no_seq;
DO $$ BEGIN
IF to_regclass('lienfourmarque') IS NOT NULL THEN
    ALTER TABLE lienfourmarque ALTER COLUMN no_lienfourmarque SET DEFAULT nextval('lienfourmarque_no_seq');
END IF;
IF to_regclass('lienfourmarque') IS NOT NULL AND NOT EXISTS (SELECT 1 FROM pg_constraint WHERE conname = 'lienfourmarque_no_marque_fkey') THEN
    ALTER TABLE lienfourmarque ADD CONSTRAINT lienfourmarque_no_marque_fkey FOREIGN KEY (no_marque) REFERENCES marque NOT VALID;
    ALTER TABLE lienfourmarque ADD CONSTRAINT lienfourmarque_no_fournisseur_fkey FOREIGN KEY (no_fournisseur) REFERENCES fournisseur NOT VALID;
END IF;
END $$;
-- Taxes of a group in a country (ordre 1: VAT, 10: second tax) and their rates over time (iReservation's prices).
CREATE TABLE IF NOT EXISTS taxe (no_taxe bigint PRIMARY KEY, no_groupe_taxe bigint, no_pays bigint, ordre integer NOT NULL DEFAULT 1, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS tauxtaxe (no_tauxtaxe bigint PRIMARY KEY, no_taxe bigint, taux numeric(15,6) NOT NULL DEFAULT 0, date_debut timestamp, date_fin timestamp, quarantaine integer NOT NULL DEFAULT 0);
