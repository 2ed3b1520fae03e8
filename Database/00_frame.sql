-- The Insight database: MariaDB databases meta, sln and scn stand for the SQL Server schemas of those names.
CREATE DATABASE IF NOT EXISTS meta;
CREATE DATABASE IF NOT EXISTS sln;
CREATE DATABASE IF NOT EXISTS scn;
-- The Initial Catalog of the Insight connection.
CREATE DATABASE IF NOT EXISTS Insight;
-- The Initial Catalog of ResultSetDbConnectionString (the log tables).
CREATE DATABASE IF NOT EXISTS ResultSet;

CREATE TABLE IF NOT EXISTS meta.Config (
	ConfigName VARCHAR(100) NOT NULL PRIMARY KEY,
	ConfigValue VARCHAR(500) NULL
);
INSERT IGNORE INTO meta.Config (ConfigName, ConfigValue) VALUES ('DBVersion', '1.0.0');
