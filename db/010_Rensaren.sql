-- 010_Rensaren: filters forced on a profile's session (XML <filters>, empty: none), read by the client after login.
ALTER TABLE profil ADD COLUMN IF NOT EXISTS datafilters text NOT NULL DEFAULT '';
