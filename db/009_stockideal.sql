-- 009_StockIdeal: grilles quantitatives d'une grille de tailles (quantités par ordre de taille), lues par la saisie manuelle des stocks d'alerte.
CREATE TABLE IF NOT EXISTS grille_qte (no_grille_qte bigint PRIMARY KEY, no_grille_taille bigint, libelle varchar(100) NOT NULL DEFAULT '', quarantaine integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS liste_grille_qte (no_liste_grille_qte bigint PRIMARY KEY, no_grille_qte bigint NOT NULL, ordre integer NOT NULL DEFAULT 0, qt_liv integer NOT NULL DEFAULT 0);
-- Stock d'alerte (stock mini) de chaque article, saisi par la saisie manuelle (la table article vient de db/020ent_models.sql, chargé après ce fichier).
ALTER TABLE IF EXISTS article ADD COLUMN IF NOT EXISTS qsm integer NOT NULL DEFAULT 0;
