-- The host's tables and columns that DEMAT_REPORT's queries read (DbExtractor), and the
-- dateformat function they call.
create table if not exists users (
    userid      text primary key,
    nomeuser    text,
    cognomeuser text
);

create table if not exists pazienti (
    codice         text primary key,
    nome           text,
    cognome        text,
    codice_fiscale text
);

create table if not exists cart_impegnative (
    codice          text not null references pazienti (codice),
    rowid           text not null,
    id_imp          text,
    data_open       date not null,
    tipo_operaz     text,
    commento        text,
    concessi_ssn    text,
    prescrittore_id text references users (userid),
    titolare_id     text references users (userid),
    primary key (codice, rowid)
);

create table if not exists cart_terap (
    codice    text not null,
    rowid     text not null,
    co_codifa text,
    primary key (codice, rowid)
);

create table if not exists cart_righe_impegnative (
    codice    text not null,
    rowid_imp text not null,
    rowid_tar text not null
);

create table if not exists mn_v_prodotti (
    codice_prodotto text primary key,
    stupef          text,
    co_attivo       text,
    codice_atc      text
);

create table if not exists mn_prodotti_fast (
    codice_prodotto text primary key,
    prescriv        text
);

create table if not exists mn_v_tbl_generica (
    tipo    text not null,
    codice  text not null,
    estesa  text,
    primary key (tipo, codice)
);

-- dateformat(date, 'yyyymmdd') gives the date as text in the given pattern.
create or replace function dateformat(d date, pattern text) returns text
    language sql immutable as $$ select to_char(d, upper(pattern)) $$;
