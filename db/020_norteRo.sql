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
-- 001_LanveTo.sql crée les mêmes tables : chaque fichier les crée si elles manquent et ajoute ses colonnes.
CREATE TABLE IF NOT EXISTS rayon (
    no_rayon bigint PRIMARY KEY,
    code_rayon varchar(20) NOT NULL DEFAULT '',
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE rayon ADD COLUMN IF NOT EXISTS hscode varchar(20);
CREATE TABLE IF NOT EXISTS famille (
    no_famille bigint PRIMARY KEY,
    no_rayon bigint REFERENCES rayon (no_rayon),
    code_famille varchar(20) NOT NULL DEFAULT '',
    code_rf varchar(40) NOT NULL DEFAULT '',
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE famille ADD COLUMN IF NOT EXISTS hscode varchar(20);
CREATE TABLE IF NOT EXISTS sous_famille (
    no_sous_famille bigint PRIMARY KEY,
    no_famille bigint REFERENCES famille (no_famille),
    code_rfs varchar(60) NOT NULL DEFAULT '',
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS code_sous_famille varchar(20) NOT NULL DEFAULT '';
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS hscode varchar(20);
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_groupe_taxe bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_saison bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_etiquette bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_gamme_prix bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_grille_taille bigint;
