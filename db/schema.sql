-- Jet 4.0 schema and start-up rows of the program's database (<databasename>.mdb).
-- create-db.ps1 removes every "--" comment up to the end of its line, then splits the rest on
-- the semicolon and runs each statement. So: no semicolon and no double dash inside a comment or
-- a string.
--
-- Column ORDER matters: many views read "select *" results by position (Rows[i][N]). Each table
-- below notes the positions read. Columns the code never names but whose place a positional read
-- needs are called 备用N (spare) and say so.
-- Keys: UUID columns hold StringUtils.getUUID values, a bare GUID (36 chars). Callers that paste
-- a list of them into "in (...)" quote each one. 是否删除 is '是'/'否'. 是否有效 is '是' text in
-- every dictionary except 字典党派, where Sql.cs tests 是否有效=1.
-- Every table that refers to 候选人 does so by a named FOREIGN KEY on 候选人ID: 数据存盘 and the
-- .mdb export of 打印提名书 read them from MSysRelationships (column 4 = table, 7 = name) and drop
-- them before dropping the dictionaries. Deletes always remove these child rows before 候选人
-- (StringUtils.tables order), so no key blocks a delete the program makes.


-- ============================== settings ==============================

CREATE TABLE 下发系统设置 (
  字段 TEXT(50) CONSTRAINT pk_下发系统设置 PRIMARY KEY,
  值 TEXT(255)
);


-- ============================== candidates ==============================

-- Read by position: [0] ID (AddCandidate, DataRead), [42] 拟提名学部ID (WorkInfoControl: the
-- hospital fields show when it is "8"), [68] 学风道德, [70] 机关干部, [71] 军队干部,
-- [73] 党政处分 (GerenshengmingControl). No column may be called 名称, 序号 or 提名院士ID:
-- Sql.getFMData and getCandidateList join dictionaries and 候选人提名院士 and name those
-- unqualified.
CREATE TABLE 候选人 (
  ID COUNTER CONSTRAINT pk_候选人 PRIMARY KEY,
  候选人UUID TEXT(50),
  增选年度 TEXT(10),
  姓名 TEXT(50),
  性别 TEXT(10),
  出生日期 DATETIME,
  证件类型 TEXT(50),
  证件号码 TEXT(50),
  民族ID LONG,
  籍贯国家ID LONG,
  籍贯省市ID LONG,
  籍贯地区 TEXT(255),
  出生地国家ID LONG,
  出生地省市ID LONG,
  出生地地区 TEXT(255),
  党派 TEXT(255),                -- comma list of 字典党派 IDs, pasted into "ID in (...)"
  技术职称ID LONG,
  技术职称其他 TEXT(255),
  一级学科ID LONG,
  二级学科ID LONG,
  三级学科ID LONG,
  学科ID LONG,
  专业专长 TEXT(255),
  工程院提名历史 TEXT(255),
  科学院提名历史 TEXT(255),
  百千万人才工程 TEXT(10),
  长江学者 TEXT(10),
  杰青 TEXT(10),
  是否有博士后经历 TEXT(10),
  第一学历ID LONG,
  第一学历其他 TEXT(255),
  第一学位ID LONG,
  第一学位其他 TEXT(255),
  最高学历ID LONG,
  最高学历其他 TEXT(255),
  最高学位ID LONG,
  最高学位其他 TEXT(255),
  提名渠道ID LONG,
  推荐单位名称 TEXT(255),
  推荐单位负责人 TEXT(255),
  遴选部门ID LONG,
  遴选委员会UUID TEXT(50),
  拟提名学部ID LONG,            -- [42]
  遴选得票数 LONG,
  是否删除 TEXT(10) DEFAULT '否', -- Sql.insertCandidate does not set it, the lists want '否'
  备用1 TEXT(255),               -- 备用1 to 备用23: spare, hold [45] to [67] so that the
  备用2 TEXT(255),               -- declaration columns sit at [68] to [73] as
  备用3 TEXT(255),               -- GerenshengmingControl reads them
  备用4 TEXT(255),
  备用5 TEXT(255),
  备用6 TEXT(255),
  备用7 TEXT(255),
  备用8 TEXT(255),
  备用9 TEXT(255),
  备用10 TEXT(255),
  备用11 TEXT(255),
  备用12 TEXT(255),
  备用13 TEXT(255),
  备用14 TEXT(255),
  备用15 TEXT(255),
  备用16 TEXT(255),
  备用17 TEXT(255),
  备用18 TEXT(255),
  备用19 TEXT(255),
  备用20 TEXT(255),
  备用21 TEXT(255),
  备用22 TEXT(255),
  备用23 TEXT(255),
  学风道德 MEMO,                 -- [68]
  备用24 TEXT(255),              -- [69] spare
  机关干部 MEMO,                 -- [70]
  军队干部 MEMO,                 -- [71]
  备用25 TEXT(255),              -- [72] spare
  党政处分 MEMO                  -- [73]
);

-- One row per candidate, made with the candidate (AddCandidateControl). [0] must be 候选人ID and
-- there is no counter: DataReadControl copies this table from column 0 on and puts the new
-- candidate's ID there. [9] 单位审核意见 (WordUtilsNew reads Rows[0][9] as the unit's opinion).
CREATE TABLE 候选人补充信息 (
  候选人ID LONG CONSTRAINT pk_候选人补充信息 PRIMARY KEY,
  候选人UUID TEXT(50),
  增选年度 TEXT(10),
  照片 LONGBINARY,
  主要成就文档 LONGBINARY,
  推荐单位意见 MEMO,
  推荐单位意见条形码 TEXT(255),
  遴选部门意见 MEMO,
  单位审核意见条形码 TEXT(255),
  单位审核意见 MEMO,             -- [9]
  单位密级时限 TEXT(50),
  单位附件密级 TEXT(50),
  CONSTRAINT fk_buchong FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- The tables below share one head: [0] ID (a counter: DataReadControl skips column 0 of them),
-- [1] 增选年度, [2] 候选人ID, [3] 候选人UUID, [4] 备用1 and [5] 备用2 (spare, so that 序号 is
-- at [6]), [6] 序号, and their own fields from [7] on in the order the views read them.

-- ContactInfoControl reads [0] and [7] to [17]. [6] is spare (no 序号 here).
CREATE TABLE 候选人联系信息 (
  ID COUNTER CONSTRAINT pk_候选人联系信息 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  备用3 TEXT(255),
  移动电话 TEXT(50),             -- [7]
  固定电话 TEXT(50),
  传真 TEXT(50),
  电子邮箱 TEXT(255),
  通讯地址 TEXT(255),
  邮政编码 TEXT(50),
  配偶姓名 TEXT(50),
  家庭地址 TEXT(255),
  家庭邮政编码 TEXT(50),
  联系人姓名 TEXT(50),
  联系人联系方式 TEXT(255),     -- [17]
  CONSTRAINT fk_lianxi FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- WorkInfoControl reads [0] and [7] to [25]. [6] is spare. [19] 产业性质ID: the form offers the
-- 产业性质 list (cyxz) but neither saves nor loads it, the column only holds the place.
-- 所属部门ID is 8888 for the army, 所属部门其他 holds typed text or, under 304, a 字典部委 ID.
CREATE TABLE 候选人工作单位 (
  ID COUNTER CONSTRAINT pk_候选人工作单位 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  备用3 TEXT(255),
  全称 TEXT(255),                -- [7]
  简称 TEXT(255),
  技术职务 TEXT(255),
  行政职务 TEXT(255),
  通讯地址 TEXT(255),
  邮编 TEXT(50),
  电话 TEXT(50),
  传真 TEXT(50),
  国家ID LONG,                   -- [15]
  省市ID LONG,
  地区 TEXT(255),
  单位性质ID LONG,               -- [18]
  产业性质ID LONG,               -- [19]
  部门类别ID LONG,               -- [20]
  所属部门ID LONG,
  所属部门其他 TEXT(255),
  企业类别 TEXT(255),
  是否医院 TEXT(50),
  是否中管干部 TEXT(10),         -- [25]
  CONSTRAINT fk_gongzuo FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- DangpaiControl reads [6] and [7] [8] [9] [11] [12]. [10] is spare. The dates are text: the
-- end may be "至今".
CREATE TABLE 候选人所属党派 (
  ID COUNTER CONSTRAINT pk_候选人所属党派 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  党派ID LONG,                   -- [7]
  党派名称 TEXT(255),
  党内职务 TEXT(255),
  备用3 TEXT(255),               -- [10] spare
  起始日期 TEXT(50),             -- [11]
  截止日期 TEXT(50),             -- [12]
  CONSTRAINT fk_dangpai FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- Read by name (XueliControl, WordUtilsNew, ExcelExportUtils), laid out like its siblings.
CREATE TABLE 候选人主要学历 (
  ID COUNTER CONSTRAINT pk_候选人主要学历 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  开始年月 TEXT(50),
  结束年月 TEXT(50),
  国家ID LONG,
  学校 TEXT(255),
  专业 TEXT(255),
  学历ID LONG,
  学历其他 TEXT(255),
  学位ID LONG,
  学位其他 TEXT(255),
  CONSTRAINT fk_xueli FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- JingliControl reads [6] to [14], 主要科研工作 by name.
CREATE TABLE 候选人主要经历 (
  ID COUNTER CONSTRAINT pk_候选人主要经历 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  开始年月 TEXT(50),             -- [7]
  结束年月 TEXT(50),
  国家ID LONG,
  单位 TEXT(255),
  行政职务 TEXT(255),
  技术职务 TEXT(255),
  职称ID LONG,                   -- [13]
  职称其他 TEXT(255),            -- [14]
  主要科研工作 MEMO,
  CONSTRAINT fk_jingli FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- JianzhiControl reads [6] to [10].
CREATE TABLE 候选人主要兼职 (
  ID COUNTER CONSTRAINT pk_候选人主要兼职 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  开始年月 TEXT(50),             -- [7]
  结束年月 TEXT(50),
  单位名称 TEXT(255),
  职务 TEXT(255),                -- [10]
  CONSTRAINT fk_jianzhi FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- ShehuiZhiwuControl reads [6] to [12].
CREATE TABLE 候选人社会职务 (
  ID COUNTER CONSTRAINT pk_候选人社会职务 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  开始年月 TEXT(50),             -- [7]
  结束年月 TEXT(50),
  单位 TEXT(255),
  类别 TEXT(255),
  省市ID LONG,
  身份及职务 TEXT(255),          -- [12]
  CONSTRAINT fk_shehui FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- AwardControl reads [6] to [15].
CREATE TABLE 候选人科技奖项 (
  ID COUNTER CONSTRAINT pk_候选人科技奖项 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  获奖年份 TEXT(50),             -- [7]
  奖项名称 TEXT(255),
  获奖等级 TEXT(50),
  获奖类别 TEXT(255),
  排名 TEXT(50),
  证书号码 TEXT(255),
  主要贡献 MEMO,
  主要合作者 MEMO,
  有关情况 MEMO,                 -- [15]
  CONSTRAINT fk_jiangxiang FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- InventControl reads [6] to [15]. 名称 is the patent's name (ExcelExportUtils reads it).
CREATE TABLE 候选人发明专利 (
  ID COUNTER CONSTRAINT pk_候选人发明专利 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  年份 TEXT(50),                 -- [7]
  名称 TEXT(255),
  专利号 TEXT(255),
  专利类型 TEXT(50),
  发明人 TEXT(255),
  主要合作者 MEMO,
  排名 TEXT(50),
  主要作用 MEMO,
  主要贡献 MEMO,                 -- [15]
  CONSTRAINT fk_zhuanli FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- EssayControl reads [6] to [15].
CREATE TABLE 候选人论文专著 (
  ID COUNTER CONSTRAINT pk_候选人论文专著 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  发表年份 TEXT(50),             -- [7]
  著作名称 TEXT(255),
  排名 TEXT(50),
  主要合作者 MEMO,
  通讯作者 TEXT(10),
  第一作者 TEXT(10),
  发表刊物 TEXT(255),
  有关情况 MEMO,
  主要贡献 MEMO,                 -- [15]
  CONSTRAINT fk_lunwen FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- ZhongyaochengguoControl reads [6] to [9].
CREATE TABLE 候选人主要成果 (
  ID COUNTER CONSTRAINT pk_候选人主要成果 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  成果简介 MEMO,                 -- [7]
  个人主要贡献 MEMO,
  成果名称 TEXT(255),            -- [9]
  CONSTRAINT fk_chengguo FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);

-- YuanshiyijianControl reads [6] [7] [8] [10].
CREATE TABLE 候选人提名院士 (
  ID COUNTER CONSTRAINT pk_候选人提名院士 PRIMARY KEY,
  增选年度 TEXT(10),
  候选人ID LONG,
  候选人UUID TEXT(50),
  备用1 TEXT(255),
  备用2 TEXT(255),
  序号 LONG,
  提名院士ID LONG,               -- [7]
  提名院士所在学部ID LONG,       -- [8]
  提名院士姓名 TEXT(50),         -- [9]
  提名院士意见 MEMO,             -- [10]
  CONSTRAINT fk_yuanshi FOREIGN KEY (候选人ID) REFERENCES 候选人 (ID)
);


-- ============================== selection body ==============================

-- DeptInfoControl reads [0] and [3] to [10], DataReadControl copies from [1] on.
CREATE TABLE 遴选单位信息 (
  ID COUNTER CONSTRAINT pk_遴选单位信息 PRIMARY KEY,
  增选年度 TEXT(10),
  遴选部门ID LONG,
  联系人 TEXT(50),               -- [3]
  单位名称 TEXT(255),
  固定电话 TEXT(50),
  手机 TEXT(50),
  传真 TEXT(50),
  电子邮箱 TEXT(255),
  通讯地址 TEXT(255),
  邮政编码 TEXT(50)              -- [10]
);

-- DataReadControl.handLX takes [1] as the UUID, getLXWYHBYUUID [0] as the ID.
CREATE TABLE 遴选委员会 (
  ID COUNTER CONSTRAINT pk_遴选委员会 PRIMARY KEY,
  遴选委员会UUID TEXT(50),       -- [1]
  增选年度 TEXT(10),
  遴选部门ID LONG,
  序号 LONG,
  名称 TEXT(255),
  投票人数 LONG
);

-- DataReadControl.handLX replaces [2] (an integer) with the new committee's ID. No key to
-- 遴选委员会: the program deletes committees before their members.
CREATE TABLE 遴选委员会成员 (
  ID COUNTER CONSTRAINT pk_遴选委员会成员 PRIMARY KEY,
  增选年度 TEXT(10),
  遴选委员会ID LONG,             -- [2]
  遴选委员会UUID TEXT(50),
  序号 LONG,
  姓名 TEXT(50),
  工作单位 TEXT(255),
  专业 TEXT(255),
  技术职称ID LONG,
  技术职称其他 TEXT(255),
  遴选委员会职务 TEXT(255)
);


-- ============================== academicians, templates ==============================

-- YuanshiyijianControl reads [2] as 姓名. [1] 编码 only holds the place. 学部ID is a comma list
-- of 字典学部 IDs without spaces, matched with LIKE by Sql.getYuanshiByXuebuId.
CREATE TABLE 院士 (
  ID COUNTER CONSTRAINT pk_院士 PRIMARY KEY,
  编码 TEXT(50),
  姓名 TEXT(50),                 -- [2]
  学部ID TEXT(50)
);

-- Sql.getPrintTemplate reads [1] as the document. create-db.ps1 fills it from db/templates.
CREATE TABLE 打印模板 (
  名称 TEXT(100) CONSTRAINT pk_打印模板 PRIMARY KEY,
  内容 LONGBINARY                -- [1]
);


-- ============================== dictionaries ==============================

-- [1] 名称 (YuanshiyijianControl). ID 8 is the medical division (workisHospital).
CREATE TABLE 字典学部 (
  ID COUNTER CONSTRAINT pk_字典学部 PRIMARY KEY,
  名称 TEXT(255),                -- [1]
  编码 TEXT(50),
  是否有效 TEXT(10)
);

-- IDs tested in BoolUtils: 1 academicians (tmqd 0), 5 special (tmqd 1), 6 supplementary (tmqd 3,
-- password, hidden unless AppConfig.Blank), anything else the societies' book (tmqd 2). 2 and 5
-- offer 字典部委 rows of their channel.
CREATE TABLE 字典提名渠道 (
  ID COUNTER CONSTRAINT pk_字典提名渠道 PRIMARY KEY,
  名称 TEXT(255),
  编码 TEXT(50),
  是否有效 TEXT(10)
);

-- Two uses: nominating bodies of a channel (提名渠道ID) and, for the work unit, the bodies of a
-- 字典单位部门 category (单位部门ID). 304 holds its own list (单位部门ID 304), 804 and 805 mean
-- typed by hand.
CREATE TABLE 字典部委 (
  ID COUNTER CONSTRAINT pk_字典部委 PRIMARY KEY,
  名称 TEXT(255),
  编码 TEXT(50),
  单位部门ID LONG,
  提名渠道ID LONG,
  是否有效 TEXT(10)
);

-- 级别 1 are the provinces, their districts point at them by 属地ID.
CREATE TABLE 字典省市地区 (
  ID COUNTER CONSTRAINT pk_字典省市地区 PRIMARY KEY,
  名称 TEXT(255),
  级别 LONG,
  属地ID LONG
);

CREATE TABLE 字典国家 (
  ID COUNTER CONSTRAINT pk_字典国家 PRIMARY KEY,
  名称 TEXT(255)
);

CREATE TABLE 字典民族 (
  ID COUNTER CONSTRAINT pk_字典民族 PRIMARY KEY,
  名称 TEXT(255)
);

-- First level has no 父学科ID, lower levels point at their parent. Every level carries its 学部.
CREATE TABLE 字典学科 (
  ID COUNTER CONSTRAINT pk_字典学科 PRIMARY KEY,
  名称 TEXT(255),
  学部ID LONG,
  父学科ID LONG,
  级别 LONG,
  是否有效 TEXT(10)
);

-- [2] 名称 (JingliControl reads getDicZhichengById Rows[0][2]). 121 means typed by hand.
CREATE TABLE 字典职称 (
  ID COUNTER CONSTRAINT pk_字典职称 PRIMARY KEY,
  编码 TEXT(50),
  名称 TEXT(255),                -- [2]
  是否高级 TEXT(10)
);

CREATE TABLE 字典学历 (
  ID COUNTER CONSTRAINT pk_字典学历 PRIMARY KEY,
  名称 TEXT(255),
  是否有效 TEXT(10)
);

CREATE TABLE 字典学位 (
  ID COUNTER CONSTRAINT pk_字典学位 PRIMARY KEY,
  名称 TEXT(255),
  是否有效 TEXT(10)
);

-- 类别 1 are the democratic parties (ShehuiZhiwuControl). 是否有效 is a number here.
CREATE TABLE 字典党派 (
  ID COUNTER CONSTRAINT pk_字典党派 PRIMARY KEY,
  名称 TEXT(255),
  类别 LONG,
  是否有效 LONG
);

CREATE TABLE 字典单位性质 (
  ID COUNTER CONSTRAINT pk_字典单位性质 PRIMARY KEY,
  名称 TEXT(255)
);

CREATE TABLE 字典产业性质 (
  ID COUNTER CONSTRAINT pk_字典产业性质 PRIMARY KEY,
  名称 TEXT(255)
);

-- WorkInfoControl: 1 lists the provinces, 3 is the army (fixed text), others list 字典部委.
CREATE TABLE 字典单位部门 (
  ID COUNTER CONSTRAINT pk_字典单位部门 PRIMARY KEY,
  名称 TEXT(255)
);

CREATE TABLE 字典奖别 (
  ID COUNTER CONSTRAINT pk_字典奖别 PRIMARY KEY,
  名称 TEXT(255)
);

CREATE TABLE 字典工程院提名年份 (
  ID COUNTER CONSTRAINT pk_字典工程院提名年份 PRIMARY KEY,
  年 TEXT(10)
);

CREATE TABLE 字典科学院提名年份 (
  ID COUNTER CONSTRAINT pk_字典科学院提名年份 PRIMARY KEY,
  年 TEXT(10)
);


-- ============================== rows ==============================

-- 遴选部门类别ID -1: no channel chosen yet, so the first start asks for it (SplashScreen).
INSERT INTO 下发系统设置 (字段, 值) VALUES ('软件版本', '1.0.0');
INSERT INTO 下发系统设置 (字段, 值) VALUES ('提名年份', '2027');
INSERT INTO 下发系统设置 (字段, 值) VALUES ('推荐单位名称', '');
INSERT INTO 下发系统设置 (字段, 值) VALUES ('推荐单位负责人', '');
INSERT INTO 下发系统设置 (字段, 值) VALUES ('遴选部门ID', '-1');
INSERT INTO 下发系统设置 (字段, 值) VALUES ('遴选部门类别ID', '-1');
INSERT INTO 下发系统设置 (字段, 值) VALUES ('是否提名单位', '0');

INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (1, '机械与运载工程学部', '01', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (2, '信息与电子工程学部', '02', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (3, '化工、冶金与材料工程学部', '03', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (4, '能源与矿业工程学部', '04', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (5, '土木、水利与建筑工程学部', '05', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (6, '环境与轻纺工程学部', '06', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (7, '农业学部', '07', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (8, '医药卫生学部', '08', '是');
INSERT INTO 字典学部 (ID, 名称, 编码, 是否有效) VALUES (9, '工程管理学部', '09', '是');

INSERT INTO 字典提名渠道 (ID, 名称, 编码, 是否有效) VALUES (1, '院士提名', '1', '是');
INSERT INTO 字典提名渠道 (ID, 名称, 编码, 是否有效) VALUES (2, '学术团体提名', '2', '是');
INSERT INTO 字典提名渠道 (ID, 名称, 编码, 是否有效) VALUES (5, '特别提名', '5', '是');
INSERT INTO 字典提名渠道 (ID, 名称, 编码, 是否有效) VALUES (6, '补充提名', '6', '是');

-- nominating societies of channel 2
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (501, '中国机械工程学会', '501', NULL, 2, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (502, '中国电子学会', '502', NULL, 2, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (503, '中国化工学会', '503', NULL, 2, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (504, '中国土木工程学会', '504', NULL, 2, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (505, '中华医学会', '505', NULL, 2, '是');
-- departments under the State Council: work-unit category 2 and nominating bodies of channel 5
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (301, '教育部', '301', 2, 5, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (302, '科学技术部', '302', 2, 5, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (303, '工业和信息化部', '303', 2, 5, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (304, '国务院国有资产监督管理委员会', '304', 2, 5, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (305, '国家卫生健康委员会', '305', 2, 5, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (306, '中国科学院', '306', 2, 5, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (805, '其他（手工填写）', '899', 2, NULL, '是');
-- enterprises under 304 (WorkInfoControl.initGZY)
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (3041, '中国航天科技集团有限公司', '3041', 304, NULL, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (3042, '国家电网有限公司', '3042', 304, NULL, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (3043, '中国石油天然气集团有限公司', '3043', 304, NULL, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (3044, '中国中车集团有限公司', '3044', 304, NULL, '是');
-- work-unit category 4
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (801, '中国科学技术协会', '801', 4, NULL, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (802, '中华全国总工会', '802', 4, NULL, '是');
INSERT INTO 字典部委 (ID, 名称, 编码, 单位部门ID, 提名渠道ID, 是否有效) VALUES (804, '其他（手工填写）', '899', 4, NULL, '是');

INSERT INTO 字典单位部门 (ID, 名称) VALUES (1, '省、自治区、直辖市');
INSERT INTO 字典单位部门 (ID, 名称) VALUES (2, '国务院部门和直属机构');
INSERT INTO 字典单位部门 (ID, 名称) VALUES (3, '中国人民解放军');
INSERT INTO 字典单位部门 (ID, 名称) VALUES (4, '其他');

INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (11, '北京市', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (12, '天津市', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (31, '上海市', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (32, '江苏省', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (42, '湖北省', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (44, '广东省', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (51, '四川省', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (61, '陕西省', 1, NULL);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (1101, '东城区', 2, 11);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (1108, '海淀区', 2, 11);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (1201, '和平区', 2, 12);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (1216, '滨海新区', 2, 12);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (3101, '黄浦区', 2, 31);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (3115, '浦东新区', 2, 31);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (3201, '南京市', 2, 32);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (3205, '苏州市', 2, 32);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (4201, '武汉市', 2, 42);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (4205, '宜昌市', 2, 42);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (4401, '广州市', 2, 44);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (4403, '深圳市', 2, 44);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (5101, '成都市', 2, 51);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (5107, '绵阳市', 2, 51);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (6101, '西安市', 2, 61);
INSERT INTO 字典省市地区 (ID, 名称, 级别, 属地ID) VALUES (6103, '宝鸡市', 2, 61);

-- 中国 is ID 1 (BoolUtils.isChina) and first, WorkInfoControl preselects the first row.
INSERT INTO 字典国家 (ID, 名称) VALUES (1, '中国');
INSERT INTO 字典国家 (ID, 名称) VALUES (2, '美国');
INSERT INTO 字典国家 (ID, 名称) VALUES (3, '英国');
INSERT INTO 字典国家 (ID, 名称) VALUES (4, '德国');
INSERT INTO 字典国家 (ID, 名称) VALUES (5, '法国');
INSERT INTO 字典国家 (ID, 名称) VALUES (6, '日本');
INSERT INTO 字典国家 (ID, 名称) VALUES (7, '加拿大');
INSERT INTO 字典国家 (ID, 名称) VALUES (8, '澳大利亚');
INSERT INTO 字典国家 (ID, 名称) VALUES (9, '俄罗斯');

INSERT INTO 字典民族 (ID, 名称) VALUES (1, '汉族');
INSERT INTO 字典民族 (ID, 名称) VALUES (2, '蒙古族');
INSERT INTO 字典民族 (ID, 名称) VALUES (3, '回族');
INSERT INTO 字典民族 (ID, 名称) VALUES (4, '藏族');
INSERT INTO 字典民族 (ID, 名称) VALUES (5, '维吾尔族');
INSERT INTO 字典民族 (ID, 名称) VALUES (6, '苗族');
INSERT INTO 字典民族 (ID, 名称) VALUES (7, '彝族');
INSERT INTO 字典民族 (ID, 名称) VALUES (8, '壮族');
INSERT INTO 字典民族 (ID, 名称) VALUES (9, '布依族');
INSERT INTO 字典民族 (ID, 名称) VALUES (10, '朝鲜族');
INSERT INTO 字典民族 (ID, 名称) VALUES (11, '满族');

-- per 学部: one first-level subject (d00), two second-level (d01, d02), one third-level
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (100, '机械工程', 1, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (101, '机械制造及其自动化', 1, 100, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (102, '车辆工程', 1, 100, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (1011, '增材制造', 1, 101, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (200, '信息与通信工程', 2, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (201, '通信与信息系统', 2, 200, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (202, '信号与信息处理', 2, 200, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (2011, '移动通信', 2, 201, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (300, '材料科学与工程', 3, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (301, '材料物理与化学', 3, 300, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (302, '材料加工工程', 3, 300, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (3011, '纳米材料', 3, 301, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (400, '动力工程及工程热物理', 4, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (401, '热能工程', 4, 400, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (402, '动力机械及工程', 4, 400, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (4021, '燃气轮机', 4, 402, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (500, '土木工程', 5, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (501, '结构工程', 5, 500, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (502, '桥梁与隧道工程', 5, 500, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (5021, '大跨度桥梁', 5, 502, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (600, '环境科学与工程', 6, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (601, '环境科学', 6, 600, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (602, '环境工程', 6, 600, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (6021, '水污染控制', 6, 602, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (700, '作物学', 7, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (701, '作物栽培学与耕作学', 7, 700, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (702, '作物遗传育种', 7, 700, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (7021, '水稻育种', 7, 702, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (800, '临床医学', 8, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (801, '内科学', 8, 800, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (802, '外科学', 8, 800, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (8011, '心血管病学', 8, 801, 3, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (900, '管理科学与工程', 9, NULL, 1, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (901, '工程管理', 9, 900, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (902, '工业工程', 9, 900, 2, '是');
INSERT INTO 字典学科 (ID, 名称, 学部ID, 父学科ID, 级别, 是否有效) VALUES (9011, '重大工程管理', 9, 901, 3, '是');

-- listed by 编码. 121 (typed by hand) is senior so that the committee form, which lists the
-- senior titles only, can preselect it.
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (101, '01', '教授', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (102, '02', '研究员', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (103, '03', '正高级工程师', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (104, '04', '主任医师', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (105, '05', '副教授', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (106, '06', '副研究员', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (107, '07', '高级工程师', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (108, '08', '副主任医师', '是');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (111, '11', '讲师', '否');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (112, '12', '工程师', '否');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (113, '13', '助理研究员', '否');
INSERT INTO 字典职称 (ID, 编码, 名称, 是否高级) VALUES (121, '99', '其他', '是');

INSERT INTO 字典学历 (ID, 名称, 是否有效) VALUES (11, '博士研究生', '是');
INSERT INTO 字典学历 (ID, 名称, 是否有效) VALUES (14, '硕士研究生', '是');
INSERT INTO 字典学历 (ID, 名称, 是否有效) VALUES (21, '大学本科', '是');
INSERT INTO 字典学历 (ID, 名称, 是否有效) VALUES (31, '大学专科', '是');
INSERT INTO 字典学历 (ID, 名称, 是否有效) VALUES (49, '其他', '是');

INSERT INTO 字典学位 (ID, 名称, 是否有效) VALUES (1, '博士', '是');
INSERT INTO 字典学位 (ID, 名称, 是否有效) VALUES (2, '硕士', '是');
INSERT INTO 字典学位 (ID, 名称, 是否有效) VALUES (3, '学士', '是');
INSERT INTO 字典学位 (ID, 名称, 是否有效) VALUES (8, '其他', '是');

INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (1, '中国共产党', 2, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (2, '中国国民党革命委员会', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (3, '中国民主同盟', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (4, '中国民主建国会', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (5, '中国民主促进会', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (6, '中国农工民主党', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (7, '中国致公党', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (8, '九三学社', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (9, '台湾民主自治同盟', 1, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (12, '无党派人士', 3, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (13, '群众', 3, 1);
INSERT INTO 字典党派 (ID, 名称, 类别, 是否有效) VALUES (99, '其他', 3, 1);

INSERT INTO 字典单位性质 (ID, 名称) VALUES (1, '高等院校');
INSERT INTO 字典单位性质 (ID, 名称) VALUES (2, '科研院所');
INSERT INTO 字典单位性质 (ID, 名称) VALUES (3, '医疗卫生机构');
INSERT INTO 字典单位性质 (ID, 名称) VALUES (4, '企业');
INSERT INTO 字典单位性质 (ID, 名称) VALUES (5, '党政机关');
INSERT INTO 字典单位性质 (ID, 名称) VALUES (9, '其他');

INSERT INTO 字典产业性质 (ID, 名称) VALUES (1, '第一产业');
INSERT INTO 字典产业性质 (ID, 名称) VALUES (2, '第二产业');
INSERT INTO 字典产业性质 (ID, 名称) VALUES (3, '第三产业');

INSERT INTO 字典奖别 (ID, 名称) VALUES (1, '国家最高科学技术奖');
INSERT INTO 字典奖别 (ID, 名称) VALUES (2, '国家自然科学奖');
INSERT INTO 字典奖别 (ID, 名称) VALUES (3, '国家技术发明奖');
INSERT INTO 字典奖别 (ID, 名称) VALUES (4, '国家科学技术进步奖');
INSERT INTO 字典奖别 (ID, 名称) VALUES (5, '省部级科学技术奖');
INSERT INTO 字典奖别 (ID, 名称) VALUES (6, '国际科学技术合作奖');
INSERT INTO 字典奖别 (ID, 名称) VALUES (9, '其他');

INSERT INTO 字典工程院提名年份 (ID, 年) VALUES (1, '2017');
INSERT INTO 字典工程院提名年份 (ID, 年) VALUES (2, '2019');
INSERT INTO 字典工程院提名年份 (ID, 年) VALUES (3, '2021');
INSERT INTO 字典工程院提名年份 (ID, 年) VALUES (4, '2023');
INSERT INTO 字典工程院提名年份 (ID, 年) VALUES (5, '2025');

INSERT INTO 字典科学院提名年份 (ID, 年) VALUES (1, '2017');
INSERT INTO 字典科学院提名年份 (ID, 年) VALUES (2, '2019');
INSERT INTO 字典科学院提名年份 (ID, 年) VALUES (3, '2021');
INSERT INTO 字典科学院提名年份 (ID, 年) VALUES (4, '2023');
INSERT INTO 字典科学院提名年份 (ID, 年) VALUES (5, '2025');

-- Sample academicians, four per 学部 (a candidate born before 1956-07-01 needs six nominators,
-- four of them from the own 学部), some in two 学部. The names are placeholders, not people:
-- replace them with the issued list.
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (1, 'Y0101', '张甲一', '1');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (2, 'Y0102', '李甲二', '1');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (3, 'Y0103', '王甲三', '1');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (4, 'Y0104', '赵甲四', '1,9');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (5, 'Y0201', '张乙一', '2');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (6, 'Y0202', '李乙二', '2');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (7, 'Y0203', '王乙三', '2');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (8, 'Y0204', '赵乙四', '2');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (9, 'Y0301', '张丙一', '3');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (10, 'Y0302', '李丙二', '3');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (11, 'Y0303', '王丙三', '3');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (12, 'Y0304', '赵丙四', '3,4');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (13, 'Y0401', '张丁一', '4');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (14, 'Y0402', '李丁二', '4');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (15, 'Y0403', '王丁三', '4');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (16, 'Y0404', '赵丁四', '4');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (17, 'Y0501', '张戊一', '5');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (18, 'Y0502', '李戊二', '5');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (19, 'Y0503', '王戊三', '5');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (20, 'Y0504', '赵戊四', '5,6');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (21, 'Y0601', '张己一', '6');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (22, 'Y0602', '李己二', '6');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (23, 'Y0603', '王己三', '6');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (24, 'Y0604', '赵己四', '6');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (25, 'Y0701', '张庚一', '7');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (26, 'Y0702', '李庚二', '7');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (27, 'Y0703', '王庚三', '7');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (28, 'Y0704', '赵庚四', '7,8');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (29, 'Y0801', '张辛一', '8');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (30, 'Y0802', '李辛二', '8');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (31, 'Y0803', '王辛三', '8');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (32, 'Y0804', '赵辛四', '8');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (33, 'Y0901', '张壬一', '9');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (34, 'Y0902', '李壬二', '9');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (35, 'Y0903', '王壬三', '9');
INSERT INTO 院士 (ID, 编码, 姓名, 学部ID) VALUES (36, 'Y0904', '赵壬四', '9');
