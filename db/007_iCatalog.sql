-- 007_iCatalog: customer orders (internet orders, reservations) of piu_iCatalog.GestionCdes.CommandeClient, also read by
-- 022's order instructions (InstAnnulationCdeCli, InstMajCdeCli) and written by 021's reservation import.
CREATE TABLE IF NOT EXISTS si_entcdecli (no_si_entcdecli bigint PRIMARY KEY, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_si_site bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS code_ent bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS date_cde timestamp;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS typecommande integer NOT NULL DEFAULT 0;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_external varchar(64) NOT NULL DEFAULT '';
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS etat integer NOT NULL DEFAULT 0;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_magasin bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_membre bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_adresses bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_adresses_fact bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_profil bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_profil_createur bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS no_transporteur bigint;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS commentaire text NOT NULL DEFAULT '';
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS date_livraison timestamp;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS tag varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS totalttc numeric(15,4) NOT NULL DEFAULT 0;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS remise_client numeric(15,4) NOT NULL DEFAULT 0;
ALTER TABLE si_entcdecli ADD COLUMN IF NOT EXISTS frais_de_port numeric(15,4) NOT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS si_ligcdecli (no_si_ligcdecli bigint PRIMARY KEY, no_si_entcdecli bigint, no_critmod bigint,
    quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS si_detcdecli (no_si_detcdecli bigint PRIMARY KEY, no_si_ligcdecli bigint, no_article bigint, no_libtaille bigint,
    qte_cde integer NOT NULL DEFAULT 0, qte_exp integer NOT NULL DEFAULT 0, qte_annul integer NOT NULL DEFAULT 0,
    pvuttc numeric(15,4) NOT NULL DEFAULT 0, pvuttc_normal numeric(15,4) NOT NULL DEFAULT 0, taxe1 numeric(15,6) NOT NULL DEFAULT 1,
    taxe2 numeric(15,6) NOT NULL DEFAULT 1, date_pre timestamp, statutvte integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
-- Sale lines that take an order's reserved quantities (022 : InstMajCdeCli).
CREATE TABLE IF NOT EXISTS ligvtecdecli (no_ligvtecdecli bigint PRIMARY KEY, no_si_entcdecli bigint, no_ligvte bigint,
    quarantaine integer NOT NULL DEFAULT 0);

-- Web sites (ConfigSiteInternet), carriers and their shipping-cost grids (InfosTransporteur, GestionFP.FraisDePort).
CREATE TABLE IF NOT EXISTS si_site (no_si_site bigint PRIMARY KEY, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS site_type integer NOT NULL DEFAULT 1;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS no_magasin bigint;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS url varchar(400) NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS closed integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_transporteur (no_si_transporteur bigint PRIMARY KEY, no_si_site bigint, nom varchar(100) NOT NULL DEFAULT '',
    no_sous_famille bigint, description text NOT NULL DEFAULT '', webservicecfg text NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS si_det_fports (no_si_det_fports bigint PRIMARY KEY, no_si_transporteur bigint, no_pays bigint,
    type_palier integer NOT NULL DEFAULT 0, palier integer NOT NULL DEFAULT 0, valeur numeric(15,4) NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);

-- Payments and parcels of an order (CommandeClient, Colis).
CREATE TABLE IF NOT EXISTS si_cdecli_regl (no_si_cdecli_regl bigint PRIMARY KEY, no_si_entcdecli bigint, no_reglement bigint,
    date_regl timestamp, montant numeric(15,4) NOT NULL DEFAULT 0, transac_id varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS si_colis (no_si_colis bigint PRIMARY KEY, no_si_entcdecli bigint, id_colis varchar(100) NOT NULL DEFAULT '',
    poids integer NOT NULL DEFAULT 0, no_si_transporteur bigint, no_adresses bigint, no_profil bigint, date_envoi timestamp, date_recu timestamp,
    reception integer NOT NULL DEFAULT 0, no_ligvte bigint, etiquette varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS si_colisdet (no_si_colisdet bigint PRIMARY KEY, no_si_colis bigint, no_si_detcdecli bigint,
    qte_liv integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
