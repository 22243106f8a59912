-- Lots and promotions (020's MetierLotPlan; 012's lot list reads l.maj, 002's ReActivation writes it back from -1).
CREATE TABLE IF NOT EXISTS lotplan (
    no_lotplan bigint PRIMARY KEY,
    libelle varchar(200) NOT NULL DEFAULT '',
    datedebut timestamp,
    datefin timestamp,
    no_entmvt bigint,
    maj integer NOT NULL DEFAULT 0
);
