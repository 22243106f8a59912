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

-- A web site's settings (007 WebsiteModif, WebsitePrestaShop, WebCatalogModif; GestionBase.Add.SiteInternet): references, texts, options
-- (flags), and its settings kept as XML or JSON (mails, payconfig, params).
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS no_profil_vendeur bigint;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS no_profil_preparateur bigint;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS no_si_template bigint;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS no_typecarte bigint;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS code_iso varchar(10) NOT NULL DEFAULT 'fr';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS keywords text NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS main_domain_name varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS title varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS contact_email varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS stock_differe integer NOT NULL DEFAULT 0;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS presentation_stock integer NOT NULL DEFAULT 0;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS flags integer NOT NULL DEFAULT 0;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS caisse integer NOT NULL DEFAULT 0;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS new_products integer NOT NULL DEFAULT 0;
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS mails text NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS payconfig text NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS params text NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS authid text NOT NULL DEFAULT '';
ALTER TABLE si_site ADD COLUMN IF NOT EXISTS ips_sync integer NOT NULL DEFAULT 0;

-- Canvases of the web sites (007 TemplatesList, TemplateModif), customers' reviews of models (ListeUserRating, UserComment).
CREATE TABLE IF NOT EXISTS si_template (no_si_template bigint PRIMARY KEY, libelle varchar(200) NOT NULL DEFAULT '', domain_name varchar(200) NOT NULL DEFAULT '',
    path varchar(400) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
-- date_rating keeps the date as SQL text: the review list sorts on UPPER(ur.date_rating).
CREATE TABLE IF NOT EXISTS si_userrating (no_si_userrating bigint PRIMARY KEY, no_si_site bigint, no_modele bigint, no_membre bigint,
    date_rating varchar(30) NOT NULL DEFAULT '', rate integer NOT NULL DEFAULT 0, libelle varchar(200) NOT NULL DEFAULT '', avis text NOT NULL DEFAULT '',
    published integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
-- Division that gives NULL instead of failing on a zero divisor (the review list shows sdiv(rate, 100)).
CREATE OR REPLACE FUNCTION sdiv(a numeric, b numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN b IS NULL OR b = 0 THEN NULL ELSE a / b END';
-- The models' criteria as 007's publication list reads them (critmod with its model's code and label).
CREATE OR REPLACE VIEW _view_critere AS SELECT c.*, m.code_modele, m.libelle AS libelle_modele, m.no_marque, m.no_sous_famille
    FROM critmod AS c JOIN modele AS m ON (m.no_modele = c.no_modele) WHERE c.quarantaine = 0;

-- Web sites' own texts for the reference data that they publish (si_<table>, one row a site and a row of <table>): written by the
-- tabs of 007's PluginsBaseSetup (piu_iCatalog.PluginMetier.PluginTable) and by 022's InstPublishCritmod.
CREATE TABLE IF NOT EXISTS si_categorie1 (no_si_categorie1 bigint PRIMARY KEY, no_si_site bigint, no_categorie1 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_categorie1 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_categorie1 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_categorie1 ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_categorie1 ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_categorie1 ADD COLUMN IF NOT EXISTS smart_url varchar(200) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS si_categorie2 (no_si_categorie2 bigint PRIMARY KEY, no_si_site bigint, no_categorie2 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_categorie2 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_categorie2 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_categorie2 ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_categorie2 ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_categorie2 ADD COLUMN IF NOT EXISTS smart_url varchar(200) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS si_categorie3 (no_si_categorie3 bigint PRIMARY KEY, no_si_site bigint, no_categorie3 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_categorie3 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_categorie3 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_categorie3 ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_categorie3 ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_categorie3 ADD COLUMN IF NOT EXISTS smart_url varchar(200) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS si_categorie4 (no_si_categorie4 bigint PRIMARY KEY, no_si_site bigint, no_categorie4 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_categorie4 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_categorie4 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_categorie4 ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_categorie4 ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_categorie4 ADD COLUMN IF NOT EXISTS smart_url varchar(200) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS si_niveau1 (no_si_niveau1 bigint PRIMARY KEY, no_si_site bigint, no_niveau1 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_niveau1 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau1 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_niveau1 ADD COLUMN IF NOT EXISTS generic_name varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau1 ADD COLUMN IF NOT EXISTS code_couleur integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_niveau2 (no_si_niveau2 bigint PRIMARY KEY, no_si_site bigint, no_niveau2 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_niveau2 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau2 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_niveau2 ADD COLUMN IF NOT EXISTS generic_name varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau2 ADD COLUMN IF NOT EXISTS code_couleur integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_niveau3 (no_si_niveau3 bigint PRIMARY KEY, no_si_site bigint, no_niveau3 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_niveau3 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau3 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_niveau3 ADD COLUMN IF NOT EXISTS generic_name varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau3 ADD COLUMN IF NOT EXISTS code_couleur integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_niveau4 (no_si_niveau4 bigint PRIMARY KEY, no_si_site bigint, no_niveau4 bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_niveau4 ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau4 ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_niveau4 ADD COLUMN IF NOT EXISTS generic_name varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_niveau4 ADD COLUMN IF NOT EXISTS code_couleur integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_magasin (no_si_magasin bigint PRIMARY KEY, no_si_site bigint, no_magasin bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_magasin ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_magasin ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_magasin ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_magasin ADD COLUMN IF NOT EXISTS published integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_marque (no_si_marque bigint PRIMARY KEY, no_si_site bigint, no_marque bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_marque ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_marque ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_marque ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_marque ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_marque ADD COLUMN IF NOT EXISTS smart_url varchar(200) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS si_rayon (no_si_rayon bigint PRIMARY KEY, no_si_site bigint, no_rayon bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_rayon ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_rayon ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_rayon ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_rayon ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_rayon ADD COLUMN IF NOT EXISTS ordre integer NOT NULL DEFAULT 0;
ALTER TABLE si_rayon ADD COLUMN IF NOT EXISTS smart_url varchar(200) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS si_famille (no_si_famille bigint PRIMARY KEY, no_si_site bigint, no_famille bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_famille ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_famille ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_famille ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_famille ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_famille ADD COLUMN IF NOT EXISTS ordre integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_sous_famille (no_si_sous_famille bigint PRIMARY KEY, no_si_site bigint, no_sous_famille bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_sous_famille ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_sous_famille ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_sous_famille ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_sous_famille ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_sous_famille ADD COLUMN IF NOT EXISTS ordre integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_theme (no_si_theme bigint PRIMARY KEY, no_si_site bigint, no_theme bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_theme ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_theme ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_theme ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_theme ADD COLUMN IF NOT EXISTS no_sequence_photo bigint;
ALTER TABLE si_theme ADD COLUMN IF NOT EXISTS smart_url varchar(200) NOT NULL DEFAULT '';
CREATE TABLE IF NOT EXISTS si_modele (no_si_modele bigint PRIMARY KEY, no_si_site bigint, no_modele bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_modele ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_modele ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_modele ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_modele ADD COLUMN IF NOT EXISTS home_rating integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS si_critmod (no_si_critmod bigint PRIMARY KEY, no_si_site bigint, no_critmod bigint, quarantaine integer NOT NULL DEFAULT 0);
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS description text NOT NULL DEFAULT '';
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS summary text NOT NULL DEFAULT '';
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS published integer NOT NULL DEFAULT 0;
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS new_until date;
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS date_first_publish date;
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS is_always_stock integer NOT NULL DEFAULT 0;
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS id_prestashop varchar(40) NOT NULL DEFAULT '';
ALTER TABLE si_critmod ADD COLUMN IF NOT EXISTS ps_sync integer NOT NULL DEFAULT 0;
-- The order and parcel lists sort their dates on UPPER(<date>): the date as sortable text.
CREATE OR REPLACE FUNCTION upper(timestamp without time zone) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT to_char($1, 'YYYY-MM-DD HH24:MI:SS') $$;
-- Marked-down price of an article at a date (007's order lines, 003's code list): the price of the period of the article's shop's plan
-- (soldemagasin: period k from datek, prices pvsk) that the date falls in, of markdown plans ($3 true) or promotions ($3 false); 0 if none.
-- The callers' other options ($4 to $7) select nothing more here. Created only where no part has defined it.
DO $do$ BEGIN
IF NOT EXISTS (SELECT 1 FROM pg_proc WHERE proname = 'returnsolde') THEN
EXECUTE $f$ CREATE FUNCTION returnsolde(bigint, date, boolean, boolean, boolean, boolean, varchar) RETURNS numeric LANGUAGE sql STABLE AS $q$
    SELECT COALESCE((SELECT CASE WHEN sm.date6 IS NOT NULL AND $2 >= sm.date6 THEN sp.pvs6 WHEN sm.date5 IS NOT NULL AND $2 >= sm.date5 THEN sp.pvs5
            WHEN sm.date4 IS NOT NULL AND $2 >= sm.date4 THEN sp.pvs4 WHEN sm.date3 IS NOT NULL AND $2 >= sm.date3 THEN sp.pvs3
            WHEN sm.date2 IS NOT NULL AND $2 >= sm.date2 THEN sp.pvs2 ELSE sp.pvs1 END
        FROM soldeprix AS sp JOIN soldemagasin AS sm ON (sm.no_soldemagasin = sp.no_soldemagasin) JOIN soldeentete AS se ON (se.no_soldeentete = sm.no_soldeentete)
        JOIN article AS a ON (a.no_article = sp.no_article AND a.no_magasin = sm.no_magasin)
        WHERE sp.no_article = $1 AND se.promotion = NOT $3 AND sp.quarantaine = 0 AND sm.quarantaine = 0 AND se.quarantaine = 0
            AND sm.date1 <= $2 AND (sm.date_fin IS NULL OR $2 < sm.date_fin) ORDER BY sm.date1 DESC LIMIT 1), 0) $q$ $f$;
END IF; END $do$;
