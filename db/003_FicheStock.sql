-- 003_FicheStock: what the stock card's lists read (counters of an article, the store's display currency, sale and invoice
-- columns), and the SQL functions their columns call (quantities shown in the model's unit, safe division, purchase/sale sizes,
-- prices in another currency). Additive and idempotent; the columns of tables that other parts create are added when they exist.
DO $$ BEGIN
IF to_regclass('article') IS NOT NULL THEN
    -- Compteurs d'un article : stock idéal (std), ventes soldées (qvs), chiffre net et théorique, achats hors taxes, dernière vente.
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS std integer NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS qvs integer NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS qsm integer NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS canet numeric(15,4) NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS catheo numeric(15,4) NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS paht numeric(15,4) NOT NULL DEFAULT 0';
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS derniere_date_vte timestamp';
END IF;
IF to_regclass('magasin') IS NOT NULL THEN
    -- Monnaie dans laquelle les prix de la fiche stock sont montrés (GETPRIX(prix, monnaie du magasin, mdefault)).
    EXECUTE 'ALTER TABLE magasin ADD COLUMN IF NOT EXISTS mdefault bigint NOT NULL DEFAULT 16384';
END IF;
END $$;

-- Quantité d'articles (qte) d'un modèle vendu à la mesure (unite : 0 à l'unité ; taille : millièmes de l'unité par article), en texte.
CREATE OR REPLACE FUNCTION affiche_unite(unite integer) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
    SELECT CASE unite WHEN 1 THEN 'kg' WHEN 2 THEN 'm' WHEN 3 THEN 'm³' WHEN 4 THEN 'm²' WHEN 5 THEN 'm³' WHEN 6 THEN 'l' WHEN 7 THEN 'l' ELSE '' END $f$;
CREATE OR REPLACE FUNCTION AfficheQte(unite integer, qte numeric, taille integer) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
    SELECT CASE WHEN qte IS NULL THEN '' WHEN COALESCE(unite, 0) = 0 THEN trim(to_char(qte, 'FM999999999990'))
        ELSE trim(to_char(qte * COALESCE(NULLIF(taille, 0), 1000) / 1000.0, 'FM999999999990.000')) || ' ' || affiche_unite(unite) END $f$;
-- La même quantité quand la colonne montre la taille d'une unité de vente ou d'achat.
CREATE OR REPLACE FUNCTION AfficheQteMetrique(unite integer, qte numeric, taille integer) RETURNS text LANGUAGE sql IMMUTABLE AS $f$
    SELECT AfficheQte(unite, qte, taille) $f$;
-- Division sans erreur : NULL quand le diviseur est nul.
CREATE OR REPLACE FUNCTION SDIV(a numeric, b numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS $f$
    SELECT CASE WHEN b IS NULL OR b = 0 THEN NULL ELSE a / b END $f$;
-- Taille (millièmes) à laquelle se rapporte le prix de vente : l'unité du système (1000), ou l'article à l'unité (1).
CREATE OR REPLACE FUNCTION unitepv(unite integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $f$
    SELECT CASE WHEN COALESCE(unite, 0) = 0 THEN 1 ELSE 1000 END $f$;
-- Prix d'un article (taille de vente) ramené à une autre taille (d'achat, ou celle du prix de vente).
CREATE OR REPLACE FUNCTION qteachat(unite integer, prix numeric, tailleenvente integer, taille integer) RETURNS numeric LANGUAGE sql IMMUTABLE AS $f$
    SELECT CASE WHEN prix IS NULL THEN NULL WHEN COALESCE(unite, 0) = 0 OR COALESCE(tailleenvente, 0) = 0 THEN prix
        ELSE prix * COALESCE(NULLIF(taille, 0), 1) / tailleenvente END $f$;
-- Prix dans la monnaie de, convertie vers la monnaie vers (parités de monnaies ; sans parité, le prix tel quel).
CREATE OR REPLACE FUNCTION GETPRIX(prix numeric, de bigint, vers bigint) RETURNS numeric LANGUAGE plpgsql STABLE AS $f$
DECLARE p_de numeric; p_vers numeric;
BEGIN
    IF prix IS NULL OR de IS NULL OR vers IS NULL OR de = vers THEN RETURN prix; END IF;
    IF to_regclass('monnaies') IS NULL THEN RETURN prix; END IF;
    BEGIN
        EXECUTE 'SELECT parite FROM monnaies WHERE no_monnaies = $1' INTO p_de USING de;
        EXECUTE 'SELECT parite FROM monnaies WHERE no_monnaies = $1' INTO p_vers USING vers;
    EXCEPTION WHEN undefined_column THEN RETURN prix;
    END;
    IF COALESCE(p_de, 0) = 0 OR COALESCE(p_vers, 0) = 0 THEN RETURN prix; END IF;
    RETURN prix * p_vers / p_de;
END $f$;

-- Colonnes et liens que lisent les onglets ventes, transferts, détail (prix par monnaie d'achat) et l'en-tête des critères.
DO $$ BEGIN
IF to_regclass('detvte') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS no_critmod bigint';
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS statutvte integer NOT NULL DEFAULT 0';
END IF;
IF to_regclass('ligvte') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS n_debit varchar(40)';
END IF;
IF to_regclass('mvtlig') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE mvtlig ADD COLUMN IF NOT EXISTS t_pa_cde numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_pvttc_cde numeric(15,4) NOT NULL DEFAULT 0,
        ADD COLUMN IF NOT EXISTS t_pvht_cde numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_pa_mvt numeric(15,4) NOT NULL DEFAULT 0,
        ADD COLUMN IF NOT EXISTS t_pvttc_mvt numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS t_pvht_mvt numeric(15,4) NOT NULL DEFAULT 0,
        ADD COLUMN IF NOT EXISTS t_qt_mvt integer NOT NULL DEFAULT 0';
END IF;
IF to_regclass('pamonnaies') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE pamonnaies ADD COLUMN IF NOT EXISTS premier_pa numeric(15,4) NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS pa_hc numeric(15,4) NOT NULL DEFAULT 0,
        ADD COLUMN IF NOT EXISTS pamp numeric(15,4) NOT NULL DEFAULT 0';
END IF;
IF to_regclass('critmod') IS NOT NULL THEN
    -- Quantité en commande interne d'un critère (regroupement du détail).
    EXECUTE 'ALTER TABLE critmod ADD COLUMN IF NOT EXISTS qcdeint integer NOT NULL DEFAULT 0';
END IF;
END $$;
-- Factures des ventes et des transferts et leurs liens, que les onglets ventes et transferts montrent : db/020fact_factures.sql.
CREATE TABLE IF NOT EXISTS vendeur (no_vendeur bigint PRIMARY KEY, nom varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
-- UPPER d'une date : la base d'origine convertissait la date en texte (colonne date des commandes web du
-- suivi des commandes clients, « UPPER(entete.date_cde) »).
CREATE OR REPLACE FUNCTION upper(timestamp) RETURNS text AS 'SELECT upper($1::text)' LANGUAGE sql IMMUTABLE;
-- Les dimensions du modèle (longueur, largeur, hauteur) : un tableau d'entiers, NULL sans dimension, comme
-- MetierModele (020) les lit et les écrit (int[]) ; db/020ent_models.sql la crée en entier (second passage ici).
DO $$ BEGIN
IF (SELECT data_type FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = 'modele' AND column_name = 'volume') = 'integer' THEN
    EXECUTE 'ALTER TABLE modele ALTER COLUMN volume DROP DEFAULT, ALTER COLUMN volume DROP NOT NULL, ALTER COLUMN volume TYPE integer[] USING NULL';
END IF;
END $$;
-- Disponibilité d'une taille : niveaux (TypeDispo de 020 : -2 jamais, -1 peut-être, 0 indisponible, 1 peu, 2 disponible)
-- de la taille et du lot, leurs dates, la mise en place, le stock du fournisseur, la taille en vrac ; lus par les
-- onglets (SqlDispoGT, CodeArticle) et par MetierDisponibilite (020) ; db/020ent_models.sql la crée avec un booléen.
DO $$ BEGIN
IF to_regclass('dispotaille') IS NOT NULL THEN
    IF (SELECT data_type FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = 'dispotaille' AND column_name = 'dispo') = 'boolean' THEN
        EXECUTE 'ALTER TABLE dispotaille ALTER COLUMN dispo DROP DEFAULT, ALTER COLUMN dispo TYPE integer USING CASE WHEN dispo THEN 2 ELSE 0 END, ALTER COLUMN dispo SET DEFAULT -1';
    END IF;
    EXECUTE 'ALTER TABLE dispotaille ADD COLUMN IF NOT EXISTS dispopack integer NOT NULL DEFAULT -1, ADD COLUMN IF NOT EXISTS date_dispo timestamp,
        ADD COLUMN IF NOT EXISTS date_dispopack timestamp, ADD COLUMN IF NOT EXISTS date_mep timestamp, ADD COLUMN IF NOT EXISTS stockfourn integer NOT NULL DEFAULT 0,
        ADD COLUMN IF NOT EXISTS vractaille boolean NOT NULL DEFAULT false';
END IF;
END $$;
