-- Schema and seed data of the in-process replacement for the remote data service's server
-- (IxleVan.Client.DataService.SystemManage): operators, organisations, system parameters, menus,
-- menu grants by organisation, the operation log and messages. db.sh loads it into obtato.

-- 操作人员 (operators): the 22 columns the client reads; DLMM is the upper-case SHA-1 hex of the password.
CREATE TABLE SYS_CZRY (
    RYBM VARCHAR(20) NOT NULL PRIMARY KEY,
    RYNM VARCHAR(50), RYXM VARCHAR(50), CSRQ VARCHAR(20), SFZH VARCHAR(18), XB VARCHAR(4),
    DLDM VARCHAR(50) NOT NULL, DLMM VARCHAR(40) NOT NULL,
    JGBM VARCHAR(20), JGMC VARCHAR(100), SJJGBM VARCHAR(20), SJJGMC VARCHAR(100),
    JSBM VARCHAR(20), JSMC VARCHAR(50), KSBM VARCHAR(20), KSMC VARCHAR(50),
    RYLX VARCHAR(10), QYZT VARCHAR(4), JGLB VARCHAR(10), JGLBMC VARCHAR(50),
    DLRQ VARCHAR(20), DLSJ VARCHAR(20)
) DEFAULT CHARSET=utf8mb4;

-- 机构 (organisations): roots have SJJGBM '0'.
CREATE TABLE SYS_JGXX (
    JGBM VARCHAR(20) NOT NULL PRIMARY KEY,
    JGMC VARCHAR(100) NOT NULL,
    SJJGBM VARCHAR(20) NOT NULL
) DEFAULT CHARSET=utf8mb4;

-- 系统参数 (system parameters): SSXT subsystem, CSMC name, CSZ value.
CREATE TABLE SYS_CONFIG_GLOBAL (
    SSXT VARCHAR(10) NOT NULL,
    CSMC VARCHAR(100) NOT NULL,
    CSZ VARCHAR(500),
    PRIMARY KEY (SSXT, CSMC)
) DEFAULT CHARSET=utf8mb4;

-- 功能菜单 (menus): roots have PCODE '0'; OFFLINE 'Y' = offline, VISIBLE 'N' = hidden.
CREATE TABLE SYS_GNCD (
    MCODE VARCHAR(20) NOT NULL PRIMARY KEY,
    MCAPTION VARCHAR(100) NOT NULL,
    PCODE VARCHAR(20) NOT NULL,
    FCODE VARCHAR(50), MODULE VARCHAR(100), ENTRY VARCHAR(200), MIGROUP VARCHAR(10),
    MIORDER VARCHAR(10), MGORDER VARCHAR(10), OFFLINE VARCHAR(1), ACTIVE VARCHAR(1), VISIBLE VARCHAR(1)
) DEFAULT CHARSET=utf8mb4;

-- 机构菜单 (menu grants by organisation).
CREATE TABLE SYS_JGCD (
    JGBM VARCHAR(20) NOT NULL,
    MCODE VARCHAR(20) NOT NULL,
    PRIMARY KEY (JGBM, MCODE)
) DEFAULT CHARSET=utf8mb4;

-- 系统日志 (the log; the client's messages call it WPH_LOG).
CREATE TABLE WPH_LOG (
    RZID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RZFL VARCHAR(20), RYBM VARCHAR(20), JGBM VARCHAR(20), IPDZ VARCHAR(200), RZLX VARCHAR(50),
    CKMC VARCHAR(1000), RZNR VARCHAR(1000), SZBM VARCHAR(100), GJZ VARCHAR(100),
    RZSJ DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
) DEFAULT CHARSET=utf8mb4;

-- 消息 (messages): one row per receiver; JS_BZ 'Y' received, FS_BZ 'Y' sent copy, YD_BZ 'Y' read.
CREATE TABLE SYS_XX (
    XXID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FS_RYBM VARCHAR(20), IPDZ VARCHAR(50), XXLX VARCHAR(20), JS_RYBM VARCHAR(20),
    XXBT VARCHAR(200), XXNR VARCHAR(2000), XT_YXYW VARCHAR(20),
    FS_SJ DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    YD_BZ VARCHAR(1) NOT NULL DEFAULT 'N', FS_BZ VARCHAR(1) NOT NULL DEFAULT 'N', JS_BZ VARCHAR(1) NOT NULL DEFAULT 'Y'
) DEFAULT CHARSET=utf8mb4;

-- The built-in super user: superadmin / Super@123 (the password AES-128-CBC encrypted, Base64).
INSERT INTO SYS_CONFIG_GLOBAL (SSXT, CSMC, CSZ) VALUES
    ('99', 'SysFormatUserName', 'superadmin'),
    ('99', 'SysFormatUserPassword', 'DGsdW6OdEXXQllWh42QGBw=='),
    ('99', 'SystemTitle', '卫生信息系统'),
    ('01', 'SystemTitle', '医院管理子系统'),
    ('00', 'SYS_CZRY', '2024-01-01 08:00:00');

INSERT INTO SYS_JGXX (JGBM, JGMC, SJJGBM) VALUES
    ('01', '市卫生局', '0'),
    ('0101', '第一人民医院', '01'),
    ('010101', '内科', '0101'),
    ('0102', '中医院', '01');

-- Operators: zhangsan / 123456 in 0101, lisi / 123456 in 0101, wangwu / 123456 in 010101.
INSERT INTO SYS_CZRY VALUES
    ('000001', 'zhangsan', '张三', '1980-05-01', '110101198005010018', '男', 'zhangsan',
     '7C4A8D09CA3762AF61E59520943DC26494F8941B', '0101', '第一人民医院', '01', '市卫生局',
     '01', '管理员', '01', '办公室', '1', '1', '2', '医院', '', ''),
    ('000002', 'lisi', '李四', '1985-03-12', '', '女', 'lisi',
     '7C4A8D09CA3762AF61E59520943DC26494F8941B', '0101', '第一人民医院', '01', '市卫生局',
     '02', '操作员', '01', '办公室', '1', '1', '2', '医院', '', ''),
    ('000003', 'wangwu', '王五', '1990-07-20', '', '男', 'wangwu',
     '7C4A8D09CA3762AF61E59520943DC26494F8941B', '010101', '内科', '0101', '第一人民医院',
     '02', '操作员', '02', '内科', '1', '1', '3', '科室', '', '');

INSERT INTO SYS_GNCD VALUES
    ('XT', '系统管理', '0', '', '', '', '1', '1', '1', 'N', 'Y', 'Y'),
    ('XT01', '用户管理', 'XT', 'F_USER', 'IxleVan.Client.User.dll', 'IxleVan.Client.User.FrmUser', '1', '1', '1', 'N', 'Y', 'Y'),
    ('XT02', '日志查询', 'XT', 'F_LOG', 'IxleVan.Client.Log.dll', 'IxleVan.Client.Log.FrmLog', '1', '2', '1', 'Y', 'Y', 'N'),
    ('YW', '业务管理', '0', '', '', '', '2', '1', '2', 'N', 'Y', 'Y'),
    ('YW01', '门诊登记', 'YW', 'F_MZDJ', 'IxleVan.Client.Mzdj.dll', 'IxleVan.Client.Mzdj.FrmMzdj', '2', '1', '2', 'N', 'Y', 'Y'),
    ('9001', '外部系统', '0', '', '', '', '3', '1', '3', 'N', 'Y', 'Y');

INSERT INTO SYS_JGCD (JGBM, MCODE) VALUES
    ('0101', 'YW'), ('0101', 'YW01'), ('0101', 'XT'), ('0101', 'XT01');
