-- Tables of 020_norteRo's accounting accounts (MetierCptCompte): an account of the chart and its links to sub-families; plain form, idempotent.
CREATE TABLE IF NOT EXISTS cpt_compte (
    no_cpt_compte bigint PRIMARY KEY,
    libelle varchar(100) NOT NULL DEFAULT '',
    compte varchar(40) NOT NULL DEFAULT '',
    lien integer NOT NULL DEFAULT 0,
    sens integer NOT NULL DEFAULT 0,
    no_magasin bigint,
    no_societe bigint,
    no_fournisseur bigint,
    no_familleclient bigint,
    no_reglement bigint,
    no_membre bigint,
    no_groupe_taxe bigint,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Liens d'un compte de type sous-familles (lien 1) : une ligne par sous-famille, ou une ligne sans sous-famille.
CREATE TABLE IF NOT EXISTS cpt_liencomptarfs (
    no_cpt_liencomptarfs bigint PRIMARY KEY,
    no_cpt_compte bigint NOT NULL REFERENCES cpt_compte (no_cpt_compte),
    no_sous_famille bigint,
    sens integer NOT NULL DEFAULT 0,
    no_magasin bigint,
    no_societe bigint,
    quarantaine integer NOT NULL DEFAULT 0
);
