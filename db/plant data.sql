-- The plant database: plant classes, the plants with their energy and protein values, the
-- regions with the source of their data, the stands of each region and the biomass of each
-- plant in a stand, with a small sample.
CREATE TABLE class (class_name TEXT);
CREATE TABLE Source (Collector_author TEXT, Source TEXT);
CREATE TABLE region (region_name TEXT, region_source TEXT);
CREATE TABLE Stand (Stand_name TEXT, Region TEXT);
CREATE TABLE plant (plant_key INTEGER PRIMARY KEY, plant_name TEXT, plant_code TEXT, plant_type TEXT,
	plant_class TEXT, plant_DE REAL, plant_DDM REAL, plant_CP REAL, plant_DP REAL);
CREATE TABLE biomass (Biomass_key INTEGER PRIMARY KEY, Biomass_value REAL, Biomass_plant INTEGER, Biomass_stand TEXT);

INSERT INTO class (class_name) VALUES ('Shrub'), ('Forb'), ('Tree'), ('Graminoid');

INSERT INTO plant (plant_name, plant_code, plant_type, plant_class, plant_DE, plant_DDM, plant_CP, plant_DP) VALUES
	('Red osier dogwood', 'CORSER', 'plant', 'Shrub', 2.9, 55, 8.1, 4.2),
	('Beaked willow', 'SALBEB', 'plant', 'Shrub', 2.7, 52, 9.4, 5.0),
	('', 'VACSPP', 'plant', 'Shrub', 2.5, 48, 6.8, 3.1),
	('Bunchberry', 'CORCAN', 'plant', 'Forb', 3.1, 60, 10.2, 6.3),
	('Fireweed', 'EPIANG', 'plant', 'Forb', 3.3, 63, 12.5, NULL),
	('Red oak', 'QUERUB', 'mast', 'Tree', 3.6, 70, 5.2, 2.0),
	('Quaking aspen', 'POPTRE', 'plant', 'Tree', 2.6, 50, 7.7, 3.9),
	('Canada bluegrass', 'POACOM', 'plant', 'Graminoid', 2.4, 46, 6.1, 2.8);

INSERT INTO Source (Collector_author, Source) VALUES ('Hewitt 1998', 'Browse surveys of the northern hardwood stands, 1996-1998');
INSERT INTO region (region_name, region_source) VALUES ('Upper Peninsula', 'Hewitt 1998');
INSERT INTO Stand (Stand_name, Region) VALUES ('Cedar swamp', 'Upper Peninsula');
INSERT INTO biomass (Biomass_value, Biomass_plant, Biomass_stand) VALUES (120, 1, 'Cedar swamp'), (45.5, 4, 'Cedar swamp'), (NULL, 6, 'Cedar swamp');
