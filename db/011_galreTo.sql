-- 011_galreTo: the marketplace's sales are written as sales days of a register (entvte.caisse), their debits tagged with the marketplace order (ligvte.tag).
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS caisse smallint NOT NULL DEFAULT 0;
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS cloture boolean NOT NULL DEFAULT false;
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS libelle varchar(200) NOT NULL DEFAULT '';
DO $$ BEGIN
IF to_regclass('ligvte') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS tag varchar(100) NOT NULL DEFAULT ''''';
    EXECUTE 'ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS no_vendeur bigint';
END IF;
END $$;
