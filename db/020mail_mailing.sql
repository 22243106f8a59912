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

-- Envoi de SMS (MetierMailing.GetPublicPostage) : indicatif des pays, et le numéro d'un client s'il reçoit des SMS
-- (chiffres et "+" gardés ; le format des portables du pays, regextel1, vide : tout numéro).
ALTER TABLE pays ADD COLUMN IF NOT EXISTS phone_prefix varchar(8) NOT NULL DEFAULT '';
CREATE OR REPLACE FUNCTION getValidTelForSms(tel text, regex text) RETURNS text AS $$
    SELECT CASE WHEN t = '' THEN NULL WHEN COALESCE(regex, '') = '' OR t ~ regex THEN t END
    FROM (SELECT regexp_replace(COALESCE(tel, ''), '[^0-9+]', '', 'g') AS t) AS n
$$ LANGUAGE sql IMMUTABLE;
-- Une adresse e-mail bien formée (statistiques d'un publipostage).
CREATE OR REPLACE FUNCTION isEMail(mail text) RETURNS boolean AS $$
    SELECT COALESCE(mail, '') ~ '^[^@[:space:]]+@[^@[:space:]]+\.[^@[:space:]]+$'
$$ LANGUAGE sql IMMUTABLE;

-- Tâche Fidelisa : date de la dernière mise à jour d'une carte venue du service.
ALTER TABLE carte ADD COLUMN IF NOT EXISTS t_lastmaj timestamp;

-- Les membres d'un publipostage sont des liens (InstInsertLienMagic) : le moteur lit leurs relations.
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_constraint WHERE conname = 'mailingmembre_no_mailing_fkey') THEN
        ALTER TABLE mailingmembre ADD CONSTRAINT mailingmembre_no_mailing_fkey FOREIGN KEY (no_mailing) REFERENCES mailing (no_mailing);
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_constraint WHERE conname = 'mailingmembre_no_membre_fkey') THEN
        ALTER TABLE mailingmembre ADD CONSTRAINT mailingmembre_no_membre_fkey FOREIGN KEY (no_membre) REFERENCES membre (no_membre);
    END IF;
END $$;
