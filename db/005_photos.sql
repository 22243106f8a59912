-- Séquences de photos d'un enregistrement (005 : Diaporama, piu_Systeme.Utilitaire.MetierSequencePhoto) : la séquence, ses photos, leur ordre.
-- A charger après schema.sql (idempotent).
CREATE TABLE IF NOT EXISTS sequencephoto (
    no_sequencephoto bigserial PRIMARY KEY,
    nom varchar(100) NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS photo (
    no_photo bigserial PRIMARY KEY,
    md5 varchar(32) NOT NULL,
    size integer NOT NULL,
    data bytea NOT NULL,
    quarantaine integer NOT NULL DEFAULT 0
);
-- Une photo ne figure qu'une fois dans une séquence.
CREATE TABLE IF NOT EXISTS listesequencephoto (
    no_sequencephoto bigint NOT NULL REFERENCES sequencephoto (no_sequencephoto),
    no_photo bigint NOT NULL REFERENCES photo (no_photo),
    index integer NOT NULL,
    PRIMARY KEY (no_sequencephoto, no_photo)
);
-- La photo d'un profil (lue par 018).
ALTER TABLE profil ADD COLUMN IF NOT EXISTS no_sequencephoto bigint REFERENCES sequencephoto (no_sequencephoto);
