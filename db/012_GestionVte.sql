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
