-- Tables that only the host's stand-ins read (accounts, options, projects), and the one doctor
-- account the README's start command logs in with (user "medico", password "medico").
create table if not exists accounts (
    userid           text primary key references users (userid),
    username         text unique not null,
    password         text not null,
    codice_fiscale   text,
    codice_regione   text,
    codice_asl       text,
    codice_regionale text,
    email            text,
    tipo             text not null default 'T'
);

create table if not exists opzioni (
    oggetto text not null,
    opzione text not null,
    valore  text,
    primary key (oggetto, opzione)
);

create table if not exists progetti (
    codice_fiscale text not null,
    nome           text not null,
    attivo         boolean not null default true,
    primary key (codice_fiscale, nome)
);

create table if not exists progetti_attributi (
    progetto  text not null,
    attributo text not null,
    valore    text,
    primary key (progetto, attributo)
);

insert into users (userid, nomeuser, cognomeuser) values ('MED0001', 'Mario', 'Rossi')
    on conflict do nothing;
insert into accounts (userid, username, password, codice_fiscale, codice_regione, codice_asl, tipo)
    values ('MED0001', 'medico', 'medico', 'RSSMRA60A01L219X', '010', '201', 'T')
    on conflict do nothing;
