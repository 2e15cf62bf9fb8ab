-- Schema of sls.sdf, the reference's database.
CREATE TABLE Razdel (Number INTEGER PRIMARY KEY, Title TEXT NOT NULL, Description TEXT);
CREATE TABLE Chapter (ChapterNumber INTEGER PRIMARY KEY, RazdelNumber INTEGER NOT NULL REFERENCES Razdel(Number), Title TEXT NOT NULL, Description TEXT);
CREATE TABLE Point (PointNumber INTEGER PRIMARY KEY, ChapterNumber INTEGER NOT NULL REFERENCES Chapter(ChapterNumber), Title TEXT NOT NULL, Description TEXT);
CREATE TABLE Preparat (Number INTEGER PRIMARY KEY, RusTitle TEXT NOT NULL, LatTitle TEXT, Description TEXT,
	RazdelNumber INTEGER REFERENCES Razdel(Number), ChapterNumber INTEGER REFERENCES Chapter(ChapterNumber), PointNumber INTEGER REFERENCES Point(PointNumber));
CREATE TABLE SoNames (PreparatNumber INTEGER NOT NULL REFERENCES Preparat(Number), Title TEXT NOT NULL);
CREATE TABLE Pain (Number INTEGER PRIMARY KEY, Title TEXT NOT NULL);
-- Which medicines serve for which disease.
CREATE TABLE PainRef (PainNumber INTEGER NOT NULL REFERENCES Pain(Number), PreparatNumber INTEGER NOT NULL REFERENCES Preparat(Number));
