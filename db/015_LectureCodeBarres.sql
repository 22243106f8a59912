-- 015: the code search of norteRo's QueVeuxTu (ControlCode) reads the brand's name (marque.nom), as most readers of marque do.
ALTER TABLE marque ADD COLUMN IF NOT EXISTS nom varchar(100) NOT NULL DEFAULT '';
