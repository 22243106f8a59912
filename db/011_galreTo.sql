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
-- The stock push sends the articles changed since the task's last run (article.t_lastmodif, kept by a trigger).
CREATE OR REPLACE FUNCTION t_lastmodif_maj() RETURNS trigger AS $$ BEGIN NEW.t_lastmodif = now(); RETURN NEW; END $$ LANGUAGE plpgsql;
DO $$ BEGIN
IF to_regclass('article') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE article ADD COLUMN IF NOT EXISTS t_lastmodif timestamp NOT NULL DEFAULT now()';
    IF NOT EXISTS (SELECT 1 FROM pg_trigger WHERE tgname = 'article_t_lastmodif') THEN
        EXECUTE 'CREATE TRIGGER article_t_lastmodif BEFORE UPDATE ON article FOR EACH ROW EXECUTE FUNCTION t_lastmodif_maj()';
    END IF;
END IF;
END $$;
