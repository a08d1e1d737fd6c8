-- Schema and sample data of the BaseSchool database.
-- Create the database first: createdb -E UTF8 -l C.UTF-8 -T template0 BaseSchool

CREATE TABLE "Service" (
    "ID" serial PRIMARY KEY,
    "Title" text NOT NULL,
    "Cost" numeric(19, 4) NOT NULL,
    "DurationInSeconds" integer NOT NULL,
    "Discount" double precision
);

CREATE TABLE "Client" (
    "ID" serial PRIMARY KEY,
    "LastName" text NOT NULL,
    "FirstName" text NOT NULL,
    "Patronymic" text
);

CREATE TABLE "ClientService" (
    "ID" serial PRIMARY KEY,
    "ClientID" integer NOT NULL REFERENCES "Client" ("ID"),
    "ServiceID" integer NOT NULL REFERENCES "Service" ("ID"),
    "StartTime" timestamp without time zone NOT NULL,
    "Comment" text
);

INSERT INTO "Service" ("Title", "Cost", "DurationInSeconds", "Discount") VALUES
    ('Английский язык для начинающих', 1500, 3600, NULL),
    ('Немецкий язык с носителем', 2200, 5400, 0),
    ('Французский язык: разговорный клуб', 1200, 2700, 0.05),
    ('Испанский язык для путешествий', 1800, 4500, 0.25),
    ('Подготовка к экзамену по английскому', 3000, 7200, 0.75);

INSERT INTO "Client" ("LastName", "FirstName", "Patronymic") VALUES
    ('Иванов', 'Пётр', 'Сергеевич'),
    ('Смирнова', 'Анна', 'Викторовна'),
    ('Кузнецов', 'Олег', 'Андреевич');

INSERT INTO "ClientService" ("ClientID", "ServiceID", "StartTime", "Comment") VALUES
    (1, 1, date_trunc('day', localtimestamp) + interval '2 days 10 hours', 'ivanov@mail.ru,+79161234567'),
    (2, 4, date_trunc('day', localtimestamp) - interval '3 days' + interval '14 hours', 'smirnova@mail.ru,+79037654321');
