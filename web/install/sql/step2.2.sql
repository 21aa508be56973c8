-- Functions, one statement between GO lines.

-- SQL Server's getdate(), which the program's SQL calls
CREATE FUNCTION getdate() RETURNS DATETIME NOT DETERMINISTIC NO SQL RETURN NOW()
GO
