-- Seed of the SQL Server stand-in (tds_sqlite.py): the tables and columns that the SQL of
-- DownLoadFile's CDownLoadFile names, with a few products whose files are on the test
-- FTP folder DownLoadFile/ftproot. Text compares case-insensitively, as in SQL Server.
CREATE TABLE BarCode (BarCode TEXT COLLATE NOCASE, ProductCode TEXT COLLATE NOCASE);
CREATE TABLE Product_General (ProductCode TEXT COLLATE NOCASE, ProductName TEXT COLLATE NOCASE);
CREATE TABLE Product_TestFile (ProductID TEXT COLLATE NOCASE, FilePath TEXT, FileName TEXT, testType TEXT, Inspectmethod INTEGER);
CREATE TABLE Product_ICconfig (TestFileID TEXT COLLATE NOCASE, Classify TEXT COLLATE NOCASE, FilePath TEXT, FileName TEXT);

INSERT INTO Product_General VALUES ('LAA160Y318EF', 'Cell 18650'), ('LAA213Y24ELN', 'Pack 2S'), ('LAA999Y000XX', 'Module');
INSERT INTO Product_TestFile VALUES
    ('LAA160Y318EF', '/TestFile/LAA160Y318EF', 'LAA160Y318EF', '_CV', 2),
    ('LAA213Y24ELN', '/TestFile/LAA213Y24ELN', 'LAA213Y24ELN', '_CC', 2),
    ('LAA999Y000XX', '/TestFile/LAA999Y000XX', 'LAA999Y000XX', '_CV', 2);
INSERT INTO Product_ICconfig VALUES
    ('LAA160Y318EF', 'Cell 18650', '/ICConfig/LAA160Y318EF', 'LAA160Y318EF_ICConfig.ini'),
    ('LAA213Y24ELN', 'Pack 2S', '/ICConfig/LAA213Y24ELN', 'LAA213Y24ELN_ICConfig.ini'),
    ('LAA999Y000XX', 'Module', '/ICConfig/LAA999Y000XX', 'LAA999Y000XX_ICConfig.ini');
INSERT INTO BarCode VALUES ('BC160Y318EF0001', 'LAA160Y318EF'), ('BC213Y24ELN0001', 'LAA213Y24ELN');
