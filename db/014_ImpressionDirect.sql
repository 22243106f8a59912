-- 014_ImpressionDirect: label formats (etiquette: name and designs, xml_def), store print preparations (prepaimpression), the brand name that transfer slips print.
CREATE TABLE IF NOT EXISTS etiquette (
    no_etiquette bigint PRIMARY KEY,
    libelle varchar(100) NOT NULL DEFAULT '',
    xml_def text NOT NULL DEFAULT '',
    reduction double precision NOT NULL DEFAULT 0,
    debut_edition double precision NOT NULL DEFAULT 0,
    decalage double precision NOT NULL DEFAULT 0,
    typeetiquette integer NOT NULL DEFAULT 0,
    defaultprinter varchar(200),
    defaultpaper varchar(200),
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS prepaimpression (
    no_prepaimpression bigint PRIMARY KEY,
    statut integer NOT NULL DEFAULT 0,
    no_magasin bigint,
    typeimpression integer NOT NULL DEFAULT 0,
    no_etiquette bigint,
    datepreparation timestamp,
    libelle varchar(254) NOT NULL DEFAULT '',
    nbpages integer NOT NULL DEFAULT 0,
    nbetiquettes integer NOT NULL DEFAULT 0,
    paramsxml text,
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER TABLE marque ADD COLUMN IF NOT EXISTS nom varchar(100) NOT NULL DEFAULT '';
