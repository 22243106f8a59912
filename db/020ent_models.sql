-- Models, barcodes, entries (orders and receptions), terminal barcode files, markdown plans and lots of 020_norteRo
-- (MetierModele, MetierGencod, MetierEntrer, MetierSolde, MetierLotPlan). Number 16384 of a reference table is its "none" row.
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS t_nomsociete varchar(100) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS t_symbole varchar(10) NOT NULL DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS enpvht boolean NOT NULL DEFAULT false;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS puremploye integer NOT NULL DEFAULT 0;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS ordermagasin integer NOT NULL DEFAULT 0;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_double_monnaie bigint;
ALTER TABLE marque ADD COLUMN IF NOT EXISTS no_fournisseur bigint;
ALTER TABLE fournisseur ADD COLUMN IF NOT EXISTS affiliation boolean NOT NULL DEFAULT false;
-- An entry reads every store's country (MetierEntrer): a store without one takes the default country.
ALTER TABLE magasin ALTER COLUMN no_pays SET DEFAULT 16385;
UPDATE magasin SET no_pays = 16385 WHERE no_pays IS NULL;

CREATE TABLE IF NOT EXISTS grille_taille (no_grille_taille bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS libtaille (no_libtaille bigint PRIMARY KEY, no_grille_taille bigint, ordre integer NOT NULL DEFAULT 0,
    libelle varchar(40) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS collection (no_collection bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', date_debut timestamp, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS groupe_taxe (no_groupe_taxe bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS theme (no_theme bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS categorie1 (no_categorie1 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS categorie2 (no_categorie2 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS categorie3 (no_categorie3 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS categorie4 (no_categorie4 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS niveau1 (no_niveau1 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS niveau2 (no_niveau2 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS niveau3 (no_niveau3 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS niveau4 (no_niveau4 bigint PRIMARY KEY, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
INSERT INTO categorie1 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;
INSERT INTO categorie2 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;
INSERT INTO categorie3 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;
INSERT INTO categorie4 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;
INSERT INTO niveau1 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;
INSERT INTO niveau2 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;
INSERT INTO niveau3 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;
INSERT INTO niveau4 VALUES (16384, '', 0) ON CONFLICT DO NOTHING;

CREATE TABLE IF NOT EXISTS modele (
    no_modele bigint PRIMARY KEY, code_modele varchar(40) NOT NULL DEFAULT '', libelle varchar(200) NOT NULL DEFAULT '',
    flag integer NOT NULL DEFAULT 0, no_marque bigint, no_sous_famille bigint, no_grille_taille bigint, no_groupe_taxe bigint,
    no_pays bigint, no_etiquette bigint, no_categorie1 bigint, no_categorie2 bigint, no_categorie3 bigint, no_categorie4 bigint,
    coderef varchar(40), codedouane varchar(40), ecotaxeht numeric(15,4) NOT NULL DEFAULT 0, unite integer NOT NULL DEFAULT 0,
    tailleenvente integer NOT NULL DEFAULT 1, tailleenachat integer NOT NULL DEFAULT 1, poids integer NOT NULL DEFAULT 0,
    volume integer NOT NULL DEFAULT 0, encombrement integer NOT NULL DEFAULT 0, decalage integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS thememodele (no_thememodele bigint PRIMARY KEY, no_modele bigint, no_theme bigint, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS critmod (
    no_critmod bigint PRIMARY KEY, no_modele bigint, libelle varchar(200) NOT NULL DEFAULT '', tag varchar(100),
    no_niveau1 bigint, no_niveau2 bigint, no_niveau3 bigint, no_niveau4 bigint, no_saison bigint, no_collection bigint,
    no_colisgrille bigint, no_sequencephoto bigint, coderef varchar(40), pm boolean NOT NULL DEFAULT false, vrac boolean NOT NULL DEFAULT true,
    t_dispo boolean NOT NULL DEFAULT false, premiere_date_liv timestamp, derniere_date_liv timestamp, derdatevte timestamp, perdatevte timestamp,
    t_n_artenstock integer NOT NULL DEFAULT 0, t_n_artencde integer NOT NULL DEFAULT 0, t_n_artenalerte integer NOT NULL DEFAULT 0,
    t_n_artavecstockmin integer NOT NULL DEFAULT 0, t_updaterecherche timestamp, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS article (
    no_article bigint PRIMARY KEY, no_critmod bigint, no_libtaille bigint, no_magasin bigint,
    pa numeric(15,4) NOT NULL DEFAULT 0, pa_hc numeric(15,4) NOT NULL DEFAULT 0, pamp numeric(15,4) NOT NULL DEFAULT 0,
    pva numeric(15,4) NOT NULL DEFAULT 0, pvaht numeric(15,4) NOT NULL DEFAULT 0, pvb numeric(15,4) NOT NULL DEFAULT 0,
    pvc numeric(15,4) NOT NULL DEFAULT 0, pvd numeric(15,4) NOT NULL DEFAULT 0, pve numeric(15,4) NOT NULL DEFAULT 0, pvf numeric(15,4) NOT NULL DEFAULT 0,
    stock integer NOT NULL DEFAULT 0, cde integer NOT NULL DEFAULT 0, qlv integer NOT NULL DEFAULT 0, qrc integer NOT NULL DEFAULT 0,
    qrd integer NOT NULL DEFAULT 0, qtraem integer NOT NULL DEFAULT 0, qtrarep integer NOT NULL DEFAULT 0, qvt integer NOT NULL DEFAULT 0,
    qcim integer NOT NULL DEFAULT 0, qcip integer NOT NULL DEFAULT 0, qrev integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS dispotaille (no_dispotaille bigint PRIMARY KEY, no_critmod bigint, no_libtaille bigint, no_magasin bigint, dispo boolean NOT NULL DEFAULT true);
CREATE TABLE IF NOT EXISTS pamonnaies (no_pamonnaies bigint PRIMARY KEY, no_article bigint, no_detmvt bigint, no_detcde bigint, no_monnaies bigint, pa numeric(15,4) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS critcode (no_critmod bigint REFERENCES critmod, no_libtaille bigint REFERENCES libtaille, no_code bigint UNIQUE REFERENCES code ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS lienfourmarque (no_lienfourmarque bigint PRIMARY KEY, no_fournisseur bigint, no_marque bigint);

-- Entries: orders (cde) and movements (mvt), headers per store, lines per model colour, details per size.
CREATE TABLE IF NOT EXISTS entmvt (
    no_entmvt bigint PRIMARY KEY, no_magasin bigint, no_fournisseur bigint, no_collection bigint, no_entcde bigint, no_entech bigint, no_entch bigint,
    no_double_monnaie bigint, code_ent bigint, libelle varchar(200) NOT NULL DEFAULT '', date_ent timestamp, flag integer NOT NULL DEFAULT 0,
    flag_type integer NOT NULL DEFAULT 0, maj integer NOT NULL DEFAULT 0, coef_pa numeric(15,6) NOT NULL DEFAULT 1, parite numeric(15,6) NOT NULL DEFAULT 1,
    frais numeric(15,4) NOT NULL DEFAULT 0, entmulti bigint, multi boolean NOT NULL DEFAULT false, action integer NOT NULL DEFAULT 0,
    annulation boolean NOT NULL DEFAULT false, tag varchar(200), quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS ligmvt (
    no_ligmvt bigint PRIMARY KEY, no_entmvt bigint, no_critmod bigint, no_ligcde bigint, code_ligne bigint, date_liv timestamp, ligmulti bigint,
    qtecolis integer NOT NULL DEFAULT 0, reliquat boolean NOT NULL DEFAULT true, annulation boolean NOT NULL DEFAULT false, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS detmvt (
    no_detmvt bigint PRIMARY KEY, no_ligmvt bigint, no_article bigint, no_libtaille bigint, no_detcde bigint,
    qt_liv integer NOT NULL DEFAULT 0, qt_lcde integer NOT NULL DEFAULT 0, qt_ann integer NOT NULL DEFAULT 0, qt_reliquat integer NOT NULL DEFAULT 0,
    qtreel_liv integer NOT NULL DEFAULT 0, qtegratuite integer NOT NULL DEFAULT 0, pa numeric(15,4) NOT NULL DEFAULT 0, pa2 numeric(15,4) NOT NULL DEFAULT 0,
    pa_hc numeric(15,4) NOT NULL DEFAULT 0, pa_hc2 numeric(15,4) NOT NULL DEFAULT 0, pv numeric(15,4) NOT NULL DEFAULT 0, pv2 numeric(15,4) NOT NULL DEFAULT 0,
    pvht numeric(15,4) NOT NULL DEFAULT 0, pvht2 numeric(15,4) NOT NULL DEFAULT 0, patheo_liv numeric(15,4) NOT NULL DEFAULT 0,
    metriqueqte integer NOT NULL DEFAULT 1, metriquepv integer NOT NULL DEFAULT 1, taxe2 numeric(15,4) NOT NULL DEFAULT 1,
    t_flag_type integer NOT NULL DEFAULT 0, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS entcde (
    no_entcde bigint PRIMARY KEY, no_magasin bigint, no_fournisseur bigint, no_collection bigint, no_double_monnaie bigint, code_ent bigint,
    libelle varchar(200) NOT NULL DEFAULT '', date_ent timestamp, flag integer NOT NULL DEFAULT 0, flag_type integer NOT NULL DEFAULT 0,
    maj integer NOT NULL DEFAULT 0, coef_pa numeric(15,6) NOT NULL DEFAULT 1, parite numeric(15,6) NOT NULL DEFAULT 1, frais numeric(15,4) NOT NULL DEFAULT 0,
    entmulti bigint, multi boolean NOT NULL DEFAULT false, action integer NOT NULL DEFAULT 0, annulation boolean NOT NULL DEFAULT false, tag varchar(200),
    quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS ligcde (
    no_ligcde bigint PRIMARY KEY, no_entcde bigint, no_critmod bigint, code_ligne bigint, date_liv timestamp, ligmulti bigint,
    qtecolis integer NOT NULL DEFAULT 0, reliquat boolean NOT NULL DEFAULT true, annulation boolean NOT NULL DEFAULT false, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS detcde (
    no_detcde bigint PRIMARY KEY, no_ligcde bigint, no_article bigint, no_libtaille bigint,
    qt_cde integer NOT NULL DEFAULT 0, qt_liv integer NOT NULL DEFAULT 0, qt_lcde integer NOT NULL DEFAULT 0, qt_ann integer NOT NULL DEFAULT 0,
    qt_reliquat integer NOT NULL DEFAULT 0, qtegratuite integer NOT NULL DEFAULT 0, pa numeric(15,4) NOT NULL DEFAULT 0, pa2 numeric(15,4) NOT NULL DEFAULT 0,
    pa_hc numeric(15,4) NOT NULL DEFAULT 0, pa_hc2 numeric(15,4) NOT NULL DEFAULT 0, pv numeric(15,4) NOT NULL DEFAULT 0, pv2 numeric(15,4) NOT NULL DEFAULT 0,
    pvht numeric(15,4) NOT NULL DEFAULT 0, pvht2 numeric(15,4) NOT NULL DEFAULT 0, patheo_ann numeric(15,4) NOT NULL DEFAULT 0, patheo_liv numeric(15,4) NOT NULL DEFAULT 0,
    metriqueqte integer NOT NULL DEFAULT 1, metriquepv integer NOT NULL DEFAULT 1, taxe2 numeric(15,4) NOT NULL DEFAULT 1,
    maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);

-- Barcode files of the terminals (MAJBar): header ent<type>bar, codes <type>code (rec, mvt, prix), orders of a reception file.
CREATE TABLE IF NOT EXISTS entrecbar (no_entrecbar bigint PRIMARY KEY, no_magasin bigint, no_fournisseur bigint, no_collection bigint, libelle varchar(200) NOT NULL DEFAULT '',
    date timestamp, flag integer NOT NULL DEFAULT 0, coef_pa numeric(15,6) NOT NULL DEFAULT 1, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS reccode (no_reccode bigint PRIMARY KEY, no_entrecbar bigint, code varchar(40) NOT NULL DEFAULT '', qte_d integer NOT NULL DEFAULT 0,
    qte_m integer NOT NULL DEFAULT 0, pa numeric(15,4) NOT NULL DEFAULT 0, pv numeric(15,4) NOT NULL DEFAULT 0, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS lienrecbar (no_lienrecbar bigint PRIMARY KEY, no_entrecbar bigint, no_entcde bigint);
CREATE TABLE IF NOT EXISTS entmvtbar (no_entmvtbar bigint PRIMARY KEY, no_magasin bigint, no_fournisseur bigint, no_collection bigint, libelle varchar(200) NOT NULL DEFAULT '',
    date timestamp, flag integer NOT NULL DEFAULT 0, coef_pa numeric(15,6) NOT NULL DEFAULT 1, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS mvtcode (no_mvtcode bigint PRIMARY KEY, no_entmvtbar bigint, code varchar(40) NOT NULL DEFAULT '', qte_d integer NOT NULL DEFAULT 0,
    qte_m integer NOT NULL DEFAULT 0, pa numeric(15,4) NOT NULL DEFAULT 0, pv numeric(15,4) NOT NULL DEFAULT 0, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS entprixbar (no_entprixbar bigint PRIMARY KEY, no_magasin bigint, no_fournisseur bigint, no_collection bigint, libelle varchar(200) NOT NULL DEFAULT '',
    date timestamp, flag integer NOT NULL DEFAULT 0, coef_pa numeric(15,6) NOT NULL DEFAULT 1, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0, no_soldeentete bigint, ndemarque integer);
CREATE TABLE IF NOT EXISTS prixcode (no_prixcode bigint PRIMARY KEY, no_entprixbar bigint, code varchar(40) NOT NULL DEFAULT '', qte_d integer NOT NULL DEFAULT 0,
    qte_m integer NOT NULL DEFAULT 0, pa numeric(15,4) NOT NULL DEFAULT 0, pv numeric(15,4) NOT NULL DEFAULT 0, maj integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);

-- Markdown plans: header, stores with their period dates, markdown rates and prices per article.
CREATE TABLE IF NOT EXISTS soldeentete (no_soldeentete bigint PRIMARY KEY, code varchar(40) NOT NULL DEFAULT '', libelle varchar(200) NOT NULL DEFAULT '',
    ndemarque integer NOT NULL DEFAULT 1, promotion boolean NOT NULL DEFAULT false, magasin boolean NOT NULL DEFAULT true, internet boolean NOT NULL DEFAULT true,
    alldate boolean NOT NULL DEFAULT true, date_debut timestamp, date_fin timestamp, typearrondi text,
    periode1 integer NOT NULL DEFAULT 0, periode2 integer NOT NULL DEFAULT 0, periode3 integer NOT NULL DEFAULT 0, periode4 integer NOT NULL DEFAULT 0,
    periode5 integer NOT NULL DEFAULT 0, periode6 integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS soldemagasin (no_soldemagasin bigint PRIMARY KEY, no_soldeentete bigint, no_magasin bigint, date1 timestamp, date2 timestamp, date3 timestamp,
    date4 timestamp, date5 timestamp, date6 timestamp, date_fin timestamp, scdesira integer NOT NULL DEFAULT 0, scmaxi integer NOT NULL DEFAULT 0,
    scmini integer NOT NULL DEFAULT 0, ssmaxi integer NOT NULL DEFAULT 0, ssmini integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS soldeprix (no_soldeprix bigint PRIMARY KEY, no_soldemagasin bigint, no_article bigint,
    p1 numeric(15,4) NOT NULL DEFAULT 0, p2 numeric(15,4) NOT NULL DEFAULT 0, p3 numeric(15,4) NOT NULL DEFAULT 0, p4 numeric(15,4) NOT NULL DEFAULT 0,
    p5 numeric(15,4) NOT NULL DEFAULT 0, p6 numeric(15,4) NOT NULL DEFAULT 0, pvs1 numeric(15,4) NOT NULL DEFAULT 0, pvs2 numeric(15,4) NOT NULL DEFAULT 0,
    pvs3 numeric(15,4) NOT NULL DEFAULT 0, pvs4 numeric(15,4) NOT NULL DEFAULT 0, pvs5 numeric(15,4) NOT NULL DEFAULT 0, pvs6 numeric(15,4) NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0);

-- Lots of a lot plan, their sizes, prices and components; promotion groups and units.
CREATE TABLE IF NOT EXISTS lotplanmagasin (no_lotplanmagasin bigint PRIMARY KEY, no_lotplan bigint, no_magasin bigint, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS lot (no_lot bigint PRIMARY KEY, no_lotplan bigint, no_critmod bigint, qte integer NOT NULL DEFAULT 0, quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS lottaille (no_lottaille bigint PRIMARY KEY, no_lot bigint, no_libtaille bigint);
CREATE TABLE IF NOT EXISTS lotprix (no_lotprix bigint PRIMARY KEY, no_lot bigint, no_magasin bigint, no_article bigint, autoriser boolean NOT NULL DEFAULT true,
    pv numeric(15,4) NOT NULL DEFAULT 0, newpv numeric(15,4) NOT NULL DEFAULT 0, newqte integer NOT NULL DEFAULT 0, p100 numeric(15,4) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS lotcomposant (no_lotcomposant bigint PRIMARY KEY, no_lot bigint, no_critmod bigint, qte integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS lotcomposanttaille (no_lotcomposanttaille bigint PRIMARY KEY, no_lotcomposant bigint, no_lottaille bigint, no_libtaille bigint);
CREATE TABLE IF NOT EXISTS promogroup (no_promogroup bigint PRIMARY KEY, no_lotplan bigint, libelle varchar(200) NOT NULL DEFAULT '', qte integer NOT NULL DEFAULT 0,
    pourcentage numeric(15,4) NOT NULL DEFAULT 0, pvfixe numeric(15,4) NOT NULL DEFAULT 0, isfixe boolean NOT NULL DEFAULT false, isdernier boolean NOT NULL DEFAULT false,
    isnonlimite boolean NOT NULL DEFAULT false, isroundeuro boolean NOT NULL DEFAULT false, solde boolean NOT NULL DEFAULT false, vterfs boolean NOT NULL DEFAULT false,
    quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS promounite (no_promounite bigint PRIMARY KEY, no_promogroup bigint, qte integer NOT NULL DEFAULT 0, filtrexml text, quarantaine integer NOT NULL DEFAULT 0);
