-- Sample database of the report viewer: its role, database, tables and rows. Re-runnable, as the
-- PostgreSQL superuser: runuser -u postgres -- psql -v ON_ERROR_STOP=1 < db/reports.sql
DO $$
BEGIN
  IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'reports') THEN
    CREATE ROLE reports LOGIN PASSWORD 'reports';
  END IF;
END $$;
SELECT 'CREATE DATABASE reports OWNER reports' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'reports') \gexec
\connect reports
SET ROLE reports;

DROP TABLE IF EXISTS sales, products, regions;
CREATE TABLE regions (code text PRIMARY KEY, name text NOT NULL);
CREATE TABLE products (id integer PRIMARY KEY, name text NOT NULL);
CREATE TABLE sales (
  id integer PRIMARY KEY,
  sold_at timestamp NOT NULL,
  region text NOT NULL REFERENCES regions,
  product_id integer NOT NULL REFERENCES products,
  quantity integer NOT NULL,
  paid boolean NOT NULL
);

INSERT INTO regions VALUES ('E', 'East'), ('N', 'North'), ('S', 'South'), ('W', 'West');
INSERT INTO products VALUES (1, 'Keyboard'), (2, 'Mouse'), (3, 'Monitor');
INSERT INTO sales VALUES
  (1, '2025-12-30 10:00', 'N', 1, 3, true),
  (2, '2026-01-05 09:15', 'N', 1, 2, true),
  (3, '2026-01-07 14:30', 'S', 2, 1, false),
  (4, '2026-01-12 08:45', 'E', 3, 5, true),
  (5, '2026-02-02 16:20', 'W', 2, 4, true),
  (6, '2026-02-14 11:05', 'S', 1, 1, true),
  (7, '2026-03-01 07:50', 'E', 2, 6, false),
  (8, '2026-03-18 13:40', 'N', 3, 2, false),
  (9, '2026-04-09 18:10', 'W', 3, 1, true),
  (10, '2026-05-21 12:00', 'S', 3, 3, true);
