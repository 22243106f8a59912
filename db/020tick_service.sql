-- 020's periodic work run on the service's tick: the stock alert scan (ScanStockIdealAlerts) counts the sales of each
-- article since the rule's date.
DO $$
BEGIN
IF to_regclass('detvte') IS NOT NULL THEN
    EXECUTE 'ALTER TABLE detvte ADD COLUMN IF NOT EXISTS date_vte date';
END IF;
END $$;
