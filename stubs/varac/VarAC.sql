-- Stand-in for the main program's database VarAC.db (the main program itself is not rebuilt):
-- the four tables that the bot's models map, times stored as text yyyy-MM-dd HH:mm:ss.
-- Lay it with: sqlite3 VarAC.db < VarAC.sql
CREATE TABLE vmail (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    guid TEXT NOT NULL DEFAULT '',
    creation_time DATETIME,
    sent_time DATETIME,
    received_time DATETIME,
    folder_id INTEGER NOT NULL DEFAULT 1,
    vmail_via TEXT,
    vmail_to TEXT NOT NULL DEFAULT '',
    vmail_from TEXT NOT NULL DEFAULT '',
    delivery_band TEXT,
    delivery_snr TEXT,
    subject TEXT,
    msg TEXT,
    read_status INTEGER NOT NULL DEFAULT 0,
    is_deleted INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE cqframe (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    cqframe_time DATETIME,
    cqframe_type_id INTEGER,
    frequency INTEGER,
    bandwidth TEXT,
    from_callsign TEXT,
    snr INTEGER,
    slot TEXT,
    data TEXT,
    locator TEXT,
    is_emcomm INTEGER NOT NULL DEFAULT 0,
    band TEXT,
    guid TEXT NOT NULL DEFAULT '',
    is_email_gateway INTEGER NOT NULL DEFAULT 0,
    is_ai_gateway INTEGER NOT NULL DEFAULT 0,
    is_bbs INTEGER NOT NULL DEFAULT 0,
    diploma INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE broadcast (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    broadcast_time DATETIME,
    from_callsign TEXT,
    to_callsign TEXT,
    broadcast_message TEXT,
    snr INTEGER
);

CREATE TABLE vmail_relay_notification (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    relay_notification_time DATETIME,
    frequency INTEGER NOT NULL DEFAULT 0,
    from_callsign TEXT,
    is_deleted INTEGER NOT NULL DEFAULT 0,
    guid TEXT NOT NULL DEFAULT ''
);
