-- Tables and procedures of the ObtaTo data-access layer (004_ObtaTo/src), utf8mb4 throughout.
-- Loaded into the current database (db.sh: database obtato).

-- users
CREATE TABLE web_members (
    uid INT AUTO_INCREMENT PRIMARY KEY,
    Username VARCHAR(50) NOT NULL UNIQUE,
    Password VARCHAR(64) NOT NULL DEFAULT '',
    name VARCHAR(200) NOT NULL DEFAULT '',
    provinceid VARCHAR(20) NOT NULL DEFAULT '',
    cityid VARCHAR(20) NOT NULL DEFAULT '',
    linkname VARCHAR(50) NOT NULL DEFAULT '',
    phone VARCHAR(50) NOT NULL DEFAULT '',
    tel VARCHAR(50) NOT NULL DEFAULT '',
    fax VARCHAR(50) NOT NULL DEFAULT '',
    qq VARCHAR(20) NOT NULL DEFAULT '',
    address VARCHAR(255) NOT NULL DEFAULT '',
    email VARCHAR(100) NOT NULL DEFAULT '',
    linkurl VARCHAR(255) NOT NULL DEFAULT '',
    content TEXT
) DEFAULT CHARSET=utf8mb4;

-- provinces (pid 0) and their cities (pid = the province's id)
CREATE TABLE type_city (
    id INT PRIMARY KEY,
    pid INT NOT NULL DEFAULT 0,
    name VARCHAR(50) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- categories: 5 工程类, 6 产品类, 7 服务类, 20 中标类
CREATE TABLE type_other LIKE type_city;

-- tenders; typeid 20 are winning bids
CREATE TABLE company_zbxx (
    id INT AUTO_INCREMENT PRIMARY KEY,
    uid INT NOT NULL,
    provinceid INT NOT NULL DEFAULT 0,
    cityid INT NOT NULL DEFAULT 0,
    typeid INT NOT NULL DEFAULT 0,
    title VARCHAR(255) NOT NULL DEFAULT '',
    content TEXT NOT NULL,
    addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    isshow INT NOT NULL DEFAULT 0,
    ishidden INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

-- trade info
CREATE TABLE company_jyxx LIKE company_zbxx;

-- purchase requests
CREATE TABLE company_qgxx LIKE company_zbxx;
ALTER TABLE company_qgxx ADD endday DATE NULL;

-- proposed projects
CREATE TABLE company_njxx LIKE company_qgxx;

-- keyword subscriptions: provinceid is a comma list such as 11,12
CREATE TABLE company_dz (
    uid INT NOT NULL,
    provinceid VARCHAR(255) NOT NULL DEFAULT '',
    email VARCHAR(100) NOT NULL DEFAULT '',
    isshow INT NOT NULL DEFAULT 0,
    keywords VARCHAR(50) NOT NULL DEFAULT '',
    keywords2 VARCHAR(50) NOT NULL DEFAULT '',
    keywords3 VARCHAR(50) NOT NULL DEFAULT '',
    keywords4 VARCHAR(50) NOT NULL DEFAULT '',
    keywords5 VARCHAR(50) NOT NULL DEFAULT '',
    keywords6 VARCHAR(50) NOT NULL DEFAULT '',
    keywords7 VARCHAR(50) NOT NULL DEFAULT '',
    keywords8 VARCHAR(50) NOT NULL DEFAULT '',
    keywords9 VARCHAR(50) NOT NULL DEFAULT '',
    keywords10 VARCHAR(50) NOT NULL DEFAULT '',
    keywords11 VARCHAR(50) NOT NULL DEFAULT '',
    keywords12 VARCHAR(50) NOT NULL DEFAULT '',
    keywords13 VARCHAR(50) NOT NULL DEFAULT '',
    keywords14 VARCHAR(50) NOT NULL DEFAULT '',
    keywords15 VARCHAR(50) NOT NULL DEFAULT '',
    keywords16 VARCHAR(50) NOT NULL DEFAULT '',
    keywords17 VARCHAR(50) NOT NULL DEFAULT '',
    keywords18 VARCHAR(50) NOT NULL DEFAULT '',
    keywords19 VARCHAR(50) NOT NULL DEFAULT '',
    keywords20 VARCHAR(50) NOT NULL DEFAULT '',
    KEY (uid)
) DEFAULT CHARSET=utf8mb4;

-- news: ty 10 laws and regulations, 11 latest info
CREATE TABLE web_infomation (
    id INT AUTO_INCREMENT PRIMARY KEY,
    ty INT NOT NULL,
    title VARCHAR(255) NOT NULL DEFAULT '',
    content TEXT,
    sendtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    isshow INT NOT NULL DEFAULT 1,
    ishidden INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

-- ads: ty 17 text links; dates in Unix time
CREATE TABLE web_ads (
    id INT AUTO_INCREMENT PRIMARY KEY,
    filename VARCHAR(255) NOT NULL DEFAULT '',
    linkurl VARCHAR(255) NOT NULL DEFAULT '',
    startdate INT NOT NULL DEFAULT 0,
    enddate INT NOT NULL DEFAULT 0,
    isshow INT NOT NULL DEFAULT 1,
    ty INT NOT NULL
) DEFAULT CHARSET=utf8mb4;

-- users logged in now
CREATE TABLE user_login (
    Username VARCHAR(50) NOT NULL PRIMARY KEY
) DEFAULT CHARSET=utf8mb4;

DELIMITER //

-- records the user as logged in; answers 1 if they already were, else 0
CREATE PROCEDURE FindUserTable(uname VARCHAR(50))
BEGIN
    DECLARE was INT;
    SELECT COUNT(*) INTO was FROM user_login WHERE Username = uname;
    IF was = 0 THEN
        INSERT INTO user_login (Username) VALUES (uname);
    END IF;
    SELECT was;
END //

-- removes the user's record; answers how many went
CREATE PROCEDURE DropUserTable(uname VARCHAR(50))
BEGIN
    DELETE FROM user_login WHERE Username = uname;
    SELECT ROW_COUNT();
END //

DELIMITER ;
