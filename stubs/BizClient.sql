CREATE TABLE efloginmaster (vsPartnerCode TEXT, vsATCName TEXT, vsATCAddress TEXT);
INSERT INTO efloginmaster VALUES ('TC1001', 'Sample Training Centre', '12 Station Road, Pune');
CREATE TABLE efjointventuremaster (pkljvId INTEGER);
INSERT INTO efjointventuremaster VALUES (2);
