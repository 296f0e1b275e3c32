-- TR2UUDB.config: the Updater's update rows (tbl_Updates) and this file's revisions (tbl_revisions).
-- The setup step makes the file from this text. A statement ends on a line ending in ";".
-- fldNumber is the DBActionKey of the row: 3 AddColumn (when fldTable lacks fldColumn),
-- 7 SQLConditionalFalse (fldSQL runs when fldConditional returns no row).
CREATE TABLE tbl_Updates (fldCount Long NOT NULL, fldRevision Long NOT NULL, fldDescription Text(50), fldNumber Long NOT NULL, fldConditional Memo, fldSQL Memo, fldTable Text(64), fldColumn Text(64), PRIMARY KEY(fldCount));
CREATE TABLE tbl_revisions (fldRevision Long NOT NULL, fldDescription Text(50) NOT NULL, fldFile Text(50) NOT NULL, PRIMARY KEY(fldRevision, fldFile));
INSERT INTO tbl_Updates (fldCount, fldRevision, fldDescription, fldNumber, fldConditional, fldSQL, fldTable, fldColumn) VALUES (1, 1, 'Add column UNI_FACTORY', 3, NULL, 'ALTER TABLE tbl_uni ADD COLUMN UNI_FACTORY Bit', 'tbl_uni', 'UNI_FACTORY');
INSERT INTO tbl_Updates (fldCount, fldRevision, fldDescription, fldNumber, fldConditional, fldSQL, fldTable, fldColumn) VALUES (2, 1, 'Add sub-unit Rankine', 7, 'SELECT * FROM tbl_sun WHERE SUN_UNIT=12 AND SUN_SUBUNIT=4', 'INSERT INTO tbl_sun (SUN_UNIT, SUN_SUBUNIT, SUN_DESCRIPTION, SUN_SYMBOL, SUN_SCALE, SUN_OFFSET, SUN_FACTORY) VALUES (12, 4, ''Rankine'', ''°R'', 1.8, 491.67, True)', 'tbl_sun', NULL);
INSERT INTO tbl_revisions (fldRevision, fldDescription, fldFile) VALUES (1, 'Units: factory flag, Rankine', 'TR2UUDB.config');
