-- 020_norteRo: publipostages (MetierMailing : paramètres et statistiques en XML, état de préparation) et leurs membres, alertes de stock (ScanStockIdealAlerts).
CREATE TABLE IF NOT EXISTS mailing (
    no_mailing bigint PRIMARY KEY,
    libelle varchar(100) NOT NULL DEFAULT '',
    date_exp date,
    date_clo date,
    params text NOT NULL DEFAULT '',
    stat text NOT NULL DEFAULT '',
    maj integer NOT NULL DEFAULT 0,
    percentprepa integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS mailingmembre (
    no_mailing bigint NOT NULL,
    no_membre bigint NOT NULL,
    no_bon bigint,
    PRIMARY KEY (no_mailing, no_membre)
);
CREATE TABLE IF NOT EXISTS alerte (
    no_alerte bigint PRIMARY KEY,
    date date NOT NULL DEFAULT current_date,
    filtre text NOT NULL DEFAULT '',
    nb_jours integer NOT NULL DEFAULT 0,
    type_alerte integer NOT NULL DEFAULT 0,
    valeur text NOT NULL DEFAULT '',
    libelle varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS alerte_article (
    no_alerte_article bigint PRIMARY KEY,
    no_alerte bigint NOT NULL,
    no_article bigint NOT NULL,
    enalerte boolean NOT NULL DEFAULT false,
    date_debut timestamp,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Agrégat en tableau des requêtes de fusion des clients (TacheFidelisa).
CREATE OR REPLACE AGGREGATE array_accum (anycompatible) (sfunc = array_append, stype = anycompatiblearray, initcond = '{}');
