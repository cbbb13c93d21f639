-- Stand-in for the MES database (a MySQL server that can't be had here), for MariaDB: the tables,
-- columns, functions and procedures that Entities/FMyTMs.cs and the work-finish and monitoring
-- screens use, written from their callers. Load with: mysql <database> < stubs/mes/mes_schema.sql

DROP TABLE IF EXISTS basic_workcenter, basic_factory, basic_code, basic_employee, basic_dept,
  system_user, facility_management, product_non_operation, basic_item, product_worktime_off,
  PPB100, PPC100, PPC130, PPC140, PPC150, code_sequence;

CREATE TABLE basic_factory (fac_cd VARCHAR(10) PRIMARY KEY, fac_nm VARCHAR(50), bs_cd VARCHAR(10),
  co_cd VARCHAR(10), cid VARCHAR(20), bUsable TINYINT NOT NULL DEFAULT 1);

CREATE TABLE basic_workcenter (wc_cd VARCHAR(10) PRIMARY KEY, wc_nm VARCHAR(50), fac_cd VARCHAR(10),
  prc_cd VARCHAR(10), use_yn CHAR(1) DEFAULT 'Y', bUsable TINYINT NOT NULL DEFAULT 1);

CREATE TABLE basic_code (sCategory VARCHAR(30), sCategoryName VARCHAR(50), cCode VARCHAR(20),
  sName VARCHAR(50), iSeq INT DEFAULT 0, bUsable TINYINT NOT NULL DEFAULT 1,
  PRIMARY KEY (sCategory, cCode));

CREATE TABLE basic_dept (cCode VARCHAR(20) PRIMARY KEY, sName VARCHAR(50));

CREATE TABLE basic_employee (cCode VARCHAR(20) PRIMARY KEY, sName VARCHAR(50),
  Basic_Dept_cCode VARCHAR(20), bUsable TINYINT NOT NULL DEFAULT 1);

CREATE TABLE system_user (cUsr VARCHAR(20) PRIMARY KEY, sUsr VARCHAR(50), sPWD VARCHAR(100),
  co_cd VARCHAR(10), fac_cd VARCHAR(10), bUsable TINYINT NOT NULL DEFAULT 1);

CREATE TABLE facility_management (fa_no VARCHAR(20) PRIMARY KEY, fa_nm VARCHAR(50), fa_bc VARCHAR(10),
  fa_grp1_cd VARCHAR(10), fa_grp2_cd VARCHAR(10), set_dt VARCHAR(10), out_dt VARCHAR(10),
  maker VARCHAR(50), make_dt VARCHAR(10), chk_dept VARCHAR(20), chk_emp VARCHAR(20), buy_amp INT,
  fac_cd VARCHAR(10), wc_cd VARCHAR(10), rmks VARCHAR(200), bUsable TINYINT NOT NULL DEFAULT 1,
  bEnabled TINYINT NOT NULL DEFAULT 1);

CREATE TABLE product_non_operation (stop_cd VARCHAR(10) PRIMARY KEY, stop_nm VARCHAR(50),
  grp1_cd VARCHAR(10), cid VARCHAR(20), bUsable TINYINT NOT NULL DEFAULT 1);

CREATE TABLE basic_item (cCode VARCHAR(20) PRIMARY KEY, sCode VARCHAR(30), sName VARCHAR(100),
  cItemType VARCHAR(10), sItemType VARCHAR(30), fac_cd VARCHAR(10), wc_cd VARCHAR(10),
  cvt INT NOT NULL DEFAULT 0, bEnabled TINYINT NOT NULL DEFAULT 1, bUsable TINYINT NOT NULL DEFAULT 1);

CREATE TABLE product_worktime_off (start_tm TIME, end_tm TIME, busable TINYINT NOT NULL DEFAULT 1);

-- Work orders: stat_bc 100 waiting, 200 in production, 300 completed, 400 closed (basic_code cOrderState).
CREATE TABLE PPB100 (wo_no VARCHAR(20) PRIMARY KEY, wo_dt DATE, fac_cd VARCHAR(10), wc_cd VARCHAR(10),
  dn_bc VARCHAR(10), ent_sq INT DEFAULT 0, itm_id VARCHAR(20), wo_qty INT NOT NULL DEFAULT 0,
  rem_qty INT NOT NULL DEFAULT 0, stat_bc VARCHAR(10) NOT NULL DEFAULT '100', rmk VARCHAR(200),
  cid VARCHAR(20), cdt DATETIME, mid VARCHAR(20), mdt DATETIME, end_dt_as_time VARCHAR(20),
  sOrder_Id VARCHAR(30), sUserLotNo VARCHAR(30), bUsable TINYINT NOT NULL DEFAULT 1);

-- Production results, one per start of a work order (end_yn 0 while it runs).
CREATE TABLE PPC100 (pw_no VARCHAR(20) PRIMARY KEY, pw_grp_no VARCHAR(20), wo_no VARCHAR(20),
  wrk_dt DATE, itm_id VARCHAR(20), wo_qty INT, prd_qty INT, ok_qty INT, bad_qty INT,
  worker_id VARCHAR(20), worker_cnt INT, wc_cd VARCHAR(10), reg_id VARCHAR(20), cdt DATETIME,
  mdt DATETIME, start_dt DATETIME, end_dt DATETIME, end_yn TINYINT NOT NULL DEFAULT 0);

CREATE TABLE PPC130 (pw_no VARCHAR(20), seq INT, bad_cd VARCHAR(10), bad_qty INT, PRIMARY KEY (pw_no, seq));

CREATE TABLE PPC140 (pw_no VARCHAR(20), seq INT, stop_cd VARCHAR(10), stop_tm INT, stop_fr VARCHAR(30),
  stop_to VARCHAR(30), PRIMARY KEY (pw_no, seq));

CREATE TABLE PPC150 (pw_no VARCHAR(20), pw_sq INT, worker_id VARCHAR(20), worker_qty INT,
  bUsable TINYINT NOT NULL DEFAULT 1, PRIMARY KEY (pw_no, pw_sq));

-- Daily numbering per table, used by $iCode and $CodeNo3.
CREATE TABLE code_sequence (tbl VARCHAR(20), dt DATE, seq INT NOT NULL, PRIMARY KEY (tbl, dt));

DROP FUNCTION IF EXISTS `$iCode`;
DROP FUNCTION IF EXISTS `$CodeNo3`;
DROP PROCEDURE IF EXISTS spPPC100_Apply;
DROP PROCEDURE IF EXISTS spPPC100_Apply_Update;
DROP PROCEDURE IF EXISTS sp_ProdCount;

DELIMITER //

-- Next number of table p_tbl for day p_dt (yyyy-MM-dd): prefix, yyyyMMdd and a 4-digit sequence
-- that grows by p_step each call.
CREATE FUNCTION `$iCode`(p_tbl VARCHAR(20), p_dt VARCHAR(30), p_prefix VARCHAR(10), p_step INT)
RETURNS VARCHAR(40) MODIFIES SQL DATA
BEGIN
  DECLARE v_dt DATE DEFAULT STR_TO_DATE(LEFT(p_dt, 10), '%Y-%m-%d');
  DECLARE v_seq INT;
  INSERT INTO code_sequence (tbl, dt, seq) VALUES (p_tbl, v_dt, p_step)
    ON DUPLICATE KEY UPDATE seq = seq + p_step;
  SELECT seq INTO v_seq FROM code_sequence WHERE tbl = p_tbl AND dt = v_dt;
  RETURN CONCAT(p_prefix, DATE_FORMAT(v_dt, '%Y%m%d'), LPAD(v_seq, 4, '0'));
END //

-- Result number for table p_tbl on the day of p_now (the client's clock as text, in its culture's
-- form; other than yyyy-MM-dd… the server's day is taken): yyyyMMdd and a 5-digit sequence.
CREATE FUNCTION `$CodeNo3`(p_now VARCHAR(40), p_tbl VARCHAR(20))
RETURNS VARCHAR(40) MODIFIES SQL DATA
BEGIN
  DECLARE v_dt DATE DEFAULT IF(p_now REGEXP '^[0-9]{4}-[0-9]{2}-[0-9]{2}',
    STR_TO_DATE(LEFT(p_now, 10), '%Y-%m-%d'), CURDATE());
  DECLARE v_seq INT;
  INSERT INTO code_sequence (tbl, dt, seq) VALUES (p_tbl, v_dt, 1) ON DUPLICATE KEY UPDATE seq = seq + 1;
  SELECT seq INTO v_seq FROM code_sequence WHERE tbl = p_tbl AND dt = v_dt;
  RETURN CONCAT(DATE_FORMAT(v_dt, '%Y%m%d'), LPAD(v_seq, 5, '0'));
END //

-- Writes the result of a running work order into its PPC100 row (made at the start), or a new
-- row when there is none.
CREATE PROCEDURE spPPC100_Apply(IN `$p_pw_no` VARCHAR(20), IN `$p_pw_grp_no` VARCHAR(20),
  IN `$p_wrk_dt` DATE, IN `$p_wo_no` VARCHAR(20), IN `$p_itm_id` VARCHAR(20), IN `$p_ok_qty` INT,
  IN `$p_bad_qty` INT, IN `$p_worker_id` VARCHAR(20), IN `$p_worker_cnt` INT, IN `$rl_wc_cd` VARCHAR(10),
  IN `$p_reg_id` VARCHAR(20))
BEGIN
  INSERT INTO PPC100 (pw_no, pw_grp_no, wo_no, wrk_dt, itm_id, wo_qty, prd_qty, ok_qty, bad_qty,
    worker_id, worker_cnt, wc_cd, reg_id, cdt, mdt, start_dt, end_dt, end_yn)
  SELECT `$p_pw_no`, `$p_pw_grp_no`, `$p_wo_no`, `$p_wrk_dt`, `$p_itm_id`, wo_qty,
    `$p_ok_qty` + `$p_bad_qty`, `$p_ok_qty`, `$p_bad_qty`, `$p_worker_id`, `$p_worker_cnt`,
    `$rl_wc_cd`, `$p_reg_id`, NOW(), NOW(), NOW(), NOW(), 0
  FROM PPB100 WHERE wo_no = `$p_wo_no`
  ON DUPLICATE KEY UPDATE pw_grp_no = VALUES(pw_grp_no), wrk_dt = VALUES(wrk_dt),
    itm_id = VALUES(itm_id), wo_qty = VALUES(wo_qty), prd_qty = VALUES(prd_qty),
    ok_qty = VALUES(ok_qty), bad_qty = VALUES(bad_qty), worker_id = VALUES(worker_id),
    worker_cnt = VALUES(worker_cnt), wc_cd = VALUES(wc_cd), reg_id = VALUES(reg_id),
    mdt = NOW(), end_dt = NOW();
END //

-- After the bad records (PPC130) of the result are written: its bad and produced quantities
-- follow them.
CREATE PROCEDURE spPPC100_Apply_Update(IN `$p_pw_no` VARCHAR(20), IN `$p_pw_grp_no` VARCHAR(20),
  IN `$p_wrk_dt` DATE, IN `$p_wo_no` VARCHAR(20), IN `$p_itm_id` VARCHAR(20), IN `$p_ok_qty` INT,
  IN `$p_bad_qty` INT, IN `$p_worker_id` VARCHAR(20), IN `$p_worker_cnt` INT, IN `$rl_wc_cd` VARCHAR(10),
  IN `$p_reg_id` VARCHAR(20))
BEGIN
  UPDATE PPC100 SET
    bad_qty = (SELECT IFNULL(SUM(bad_qty), `$p_bad_qty`) FROM PPC130 WHERE pw_no = `$p_pw_no`),
    ok_qty = `$p_ok_qty`, prd_qty = ok_qty + bad_qty, mdt = NOW()
  WHERE pw_no = `$p_pw_no`;
END //

-- Quantity produced (good and bad) by the results started since $startDate.
CREATE PROCEDURE sp_ProdCount(IN `$startDate` DATETIME)
BEGIN
  SELECT `$startDate` AS startDate, CAST(IFNULL(SUM(prd_qty), 0) AS SIGNED) AS CNT
  FROM PPC100 WHERE start_dt >= `$startDate`;
END //

DELIMITER ;
