-- 012_GestionVte: the columns of the vouchers (bon) that MetierBon reads and writes, behind 012's voucher windows.
CREATE TABLE IF NOT EXISTS bon (no_bon bigint PRIMARY KEY, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE bon ADD COLUMN IF NOT EXISTS no_membre bigint;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS montant numeric NOT NULL DEFAULT 0;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS date_validite date;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS date_retour date;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS date_emis timestamp;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS libelle varchar(200);
ALTER TABLE bon ADD COLUMN IF NOT EXISTS pourcentage numeric;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS type_bon integer;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS no_monnaies bigint;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS flag integer NOT NULL DEFAULT 0;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS n_retour integer NOT NULL DEFAULT 0;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS reservation integer NOT NULL DEFAULT 0;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS no_ligvte bigint;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS no_modreg bigint;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS no_si_entcdecli bigint;
ALTER TABLE bon ADD COLUMN IF NOT EXISTS transac_guid varchar(64);
ALTER TABLE bon ADD COLUMN IF NOT EXISTS no_code bigint;

-- Touch keyboards of the tills (ParamsTactile): the keys kept as XML.
CREATE TABLE IF NOT EXISTS clavierstactile (no_clavierstactile bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', donnees text NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);

-- Bank deposits (SaisieRemiseBanque, ParamRemiseBanque): bank accounts, deposit headers, and the cheque and card payments put in a deposit.
CREATE TABLE IF NOT EXISTS comptebanque (no_comptebanque bigint PRIMARY KEY, nom varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS entremisebanque (no_entremisebanque bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', code_remise varchar(40) NOT NULL DEFAULT '',
    date date, no_comptebanque bigint, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS remisebanque (no_remisebanque bigint PRIMARY KEY, no_modreg bigint, no_entremisebanque bigint, date_vte timestamp, no_banque bigint, no_membre bigint,
    nom varchar(60) NOT NULL DEFAULT '', prenom varchar(60) NOT NULL DEFAULT '', banque varchar(60) NOT NULL DEFAULT '', note varchar(200) NOT NULL DEFAULT '',
    notedit boolean NOT NULL DEFAULT false, montant numeric(15,4) NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE modreg ADD COLUMN IF NOT EXISTS date_dif timestamp;
ALTER TABLE modreg ADD COLUMN IF NOT EXISTS valeurdevise numeric(15,4);
ALTER TABLE reglement ADD COLUMN IF NOT EXISTS no_monnaies bigint;
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS n_debit bigint;

-- Markdown plans (BlockListeSolde): true when one of the articles is in another active plan.
CREATE OR REPLACE FUNCTION returnconcurrencesolde(bigint[], bigint) RETURNS boolean AS $$
    SELECT EXISTS (SELECT 1 FROM soldeprix AS sp JOIN soldemagasin AS sm ON (sm.no_soldemagasin = sp.no_soldemagasin) JOIN soldeentete AS se ON (se.no_soldeentete = sm.no_soldeentete)
        WHERE sp.no_article = ANY($1) AND se.no_soldeentete <> $2 AND sp.quarantaine = 0 AND sm.quarantaine = 0 AND se.quarantaine = 0)
$$ LANGUAGE sql STABLE;
