-- 018 Parametrage: settings saved with neither a shop nor a profile (settings editor, ParamLocation.Bdd).
CREATE TABLE IF NOT EXISTS params_global (
    no_params_global bigint PRIMARY KEY,
    params_key varchar(100) NOT NULL,
    params_value text,
    flag integer NOT NULL DEFAULT 0,
    quarantaine integer NOT NULL DEFAULT 0
);
