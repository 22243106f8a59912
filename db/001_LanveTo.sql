-- Tables and columns that 001_LanveTo's pickers and editors read (stores, companies, seasons, profile groups, departments); plain form, idempotent.

-- Sociétés, pays et monnaies des magasins (AvMultiMag, AvTreeSelect).
CREATE TABLE IF NOT EXISTS societe (
    no_societe bigint PRIMARY KEY,
    nom varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS pays (
    no_pays bigint PRIMARY KEY,
    pays varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS monnaies (
    no_monnaies bigint PRIMARY KEY,
    nom varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_societe bigint;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS adresse1 varchar(100);
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS adresse2 varchar(100);
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS adresse3 varchar(100);
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS code_postal varchar(20);
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS ville varchar(100);
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_pays bigint;

-- Saisons (AvSaison).
CREATE TABLE IF NOT EXISTS saison (
    no_saison bigint PRIMARY KEY,
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);

-- Sorte de jeton du profil et groupes de profils dont il hérite des droits (UserRightsControl).
ALTER TABLE profil ADD COLUMN IF NOT EXISTS type_prog integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS groupe_profils (
    no_groupe_profils bigint PRIMARY KEY,
    nom varchar(100) NOT NULL DEFAULT '',
    rights text NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS groupe_profils_composition (
    no_groupe_profils bigint NOT NULL REFERENCES groupe_profils (no_groupe_profils),
    no_profil bigint NOT NULL REFERENCES profil (no_profil),
    PRIMARY KEY (no_groupe_profils, no_profil)
);

-- Rayons, familles et sous-familles (AvRfsListe).
CREATE TABLE IF NOT EXISTS rayon (
    no_rayon bigint PRIMARY KEY,
    code_rayon varchar(20) NOT NULL DEFAULT '',
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS famille (
    no_famille bigint PRIMARY KEY,
    no_rayon bigint REFERENCES rayon (no_rayon),
    code_famille varchar(20) NOT NULL DEFAULT '',
    code_rf varchar(40) NOT NULL DEFAULT '',
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS sous_famille (
    no_sous_famille bigint PRIMARY KEY,
    no_famille bigint REFERENCES famille (no_famille),
    code_rfs varchar(60) NOT NULL DEFAULT '',
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);

-- Fournisseurs (AvRechFile) et fournisseurs d'une marque (AvSelectFournisseurs).
CREATE TABLE IF NOT EXISTS fournisseur (
    no_fournisseur bigint PRIMARY KEY,
    nom varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS marque_fournisseur (
    no_marque bigint NOT NULL,
    no_fournisseur bigint NOT NULL,
    PRIMARY KEY (no_marque, no_fournisseur)
);
