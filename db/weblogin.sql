-- The accounts of the site. userID and password are stored as generic.encrypt stores them;
-- userlevel is 1 guest, 2 curator, 3 admin.
CREATE TABLE users (userID TEXT, password TEXT, userlevel INTEGER);

-- admin, password login
INSERT INTO users (userID, password, userlevel) VALUES ('PqiwTH+FTPC5n805r7zgVw==', '/G25DnkxUYtP6vVgD1mIAQ==', 3);
