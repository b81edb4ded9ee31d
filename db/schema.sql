-- The OM database of Today's Portfolio: trades, prices and the RMS requests.
CREATE TABLE IF NOT EXISTS trades (
    trade_id serial PRIMARY KEY,
    user_id int NOT NULL,
    group_id int NOT NULL,
    symbol varchar(20) NOT NULL,
    side char(1) NOT NULL CHECK (side IN ('B', 'S')),
    quantity int NOT NULL,
    price numeric NOT NULL,
    trade_date date NOT NULL DEFAULT CURRENT_DATE
);

CREATE TABLE IF NOT EXISTS prices (
    symbol varchar(20) PRIMARY KEY,
    last_traded_price numeric NOT NULL,
    previous_close numeric NOT NULL
);

CREATE TABLE IF NOT EXISTS rms_request (
    request_id serial PRIMARY KEY,
    user_id int NOT NULL,
    group_id int NOT NULL,
    user_code varchar(20),
    group_code varchar(20),
    action_id int NOT NULL,
    msmq_path varchar(200),
    manager_version varchar(20),
    remarks varchar(200),
    requested_at timestamp NOT NULL DEFAULT now()
);
