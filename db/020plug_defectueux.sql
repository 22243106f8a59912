-- Ventes lues par la gestion des défectueux (tâche planifiée TacheCronGDefectueux) : lignes de vente (ligvte),
-- détails de vente (detvte, un retour défectueux : qt_vte < 0, defectueux ; gdefectueux une fois traité),
-- et ce que le fournisseur fait de ses défectueux (fournisseur.gdefectueux : 0 aucune, ajustement, retour fournisseur).
CREATE TABLE IF NOT EXISTS ligvte (
    no_ligvte bigint PRIMARY KEY,
    annulation boolean NOT NULL DEFAULT false,
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS detvte (
    no_detvte bigint PRIMARY KEY,
    no_ligvte bigint,
    no_article bigint,
    qt_vte integer NOT NULL DEFAULT 0,
    maj integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS defectueux boolean NOT NULL DEFAULT false;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS gdefectueux boolean NOT NULL DEFAULT false;
ALTER TABLE fournisseur ADD COLUMN IF NOT EXISTS gdefectueux integer NOT NULL DEFAULT 0;
