/*
 * Static helpers that read and write an Access-style database through OleDb, using TOP, the &
 * operator and the MSysRelationships system table. The database holds a key/value settings table,
 * candidate records with many per-candidate child tables, lookup dictionaries, selection
 * committees and their members, and print templates. Every method takes an OleDbCommand the caller
 * has already tied to a connection, overwrites its CommandText and appends parameters. Queries go
 * through getData, which fills a DataSet and returns its first table, while writes call
 * ExecuteNonQuery themselves. OleDb binds parameters by position, not by name, so each method adds
 * values in the same order its placeholders appear in the SQL. Only inInsert, del, get, getFMData
 * and the getKXExcel methods clear Parameters first, so every other method needs a command whose
 * Parameters collection is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace SYNOLOR
{
    class Sql
    {



        /// <summary>
        /// Shared query runner for every reader in this class: an OleDbDataAdapter executes
        /// whatever CommandText and parameters the caller's method placed on cmd and fills a new
        /// DataSet. A query that matches nothing still yields a table with its columns and zero
        /// rows, so callers must check Rows.Count before indexing Rows[0]. Fill opens a closed
        /// connection and closes it again afterwards, so readers also work when the connection is
        /// not open.
        /// </summary>
        private static DataTable getData(OleDbCommand cmd)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
            OleDbCommandBuilder b = new OleDbCommandBuilder(adapter);

            DataSet ds = new DataSet();
            // Fill names the single result table and adds it to the DataSet, so index 0 below
            // always refers to this query's rows.
            adapter.Fill(ds);
            return ds.Tables[0];
        }

        //-----------------------------------------下发数据处理-------
        public static DataTable getVersion(OleDbCommand cmd)
        {

            // 下发系统设置 is read as a key/value store: each getter in this group returns the 值 column
            // of the row whose 字段 equals a fixed key. TOP 1 caps the result at one row even if a
            // key were stored twice. A missing key gives an empty table rather than an error.
            string sql = "select top 1 值 from 下发系统设置 where 字段='软件版本'";

            cmd.CommandText = sql;

            return getData(cmd);
        }


        public static DataTable getYear(OleDbCommand cmd)
        {
            string sql = "select top 1 值 from 下发系统设置 where 字段='提名年份'";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getTJDWMC(OleDbCommand cmd)
        {
            string sql = "select top 1 值 from 下发系统设置 where 字段='推荐单位名称'";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getLXBMID(OleDbCommand cmd)
        {
            string sql = "select top 1 值 from 下发系统设置 where 字段='遴选部门ID'";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getTJDWFZR(OleDbCommand cmd)
        {
            string sql = "select top 1 值 from 下发系统设置 where 字段='推荐单位负责人'";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getLXBMLBID(OleDbCommand cmd)
        {
            string sql = "select top 1 值 from 下发系统设置 where 字段='遴选部门类别ID'";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getISTMDW(OleDbCommand cmd)
        {
            string sql = "select top 1 值 from 下发系统设置 where 字段='是否提名单位'";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        /// <summary>
        /// The setters in this group overwrite 值 on the row whose 字段 matches a fixed key. UPDATE
        /// never creates a row, so if the key is absent nothing changes and no error is raised.
        /// Unlike getData, ExecuteNonQuery needs the command's connection to be open already.
        /// </summary>
        public static void updateLXBMLBID(OleDbCommand cmd, String val)
        {
            string sql = "update 下发系统设置 set 值=@a where 字段='遴选部门类别ID'";
            cmd.CommandText = sql;
            // This single value binds to the only placeholder. Any parameter already present on
            // cmd would be bound to it first, which is why the command must arrive with an empty
            // Parameters collection.
            cmd.Parameters.AddWithValue("@a", val);
            cmd.ExecuteNonQuery();
        }

        public static void updateTJDWFZR(OleDbCommand cmd, String val)
        {
            string sql = "update 下发系统设置 set 值=@a where 字段='推荐单位负责人'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", val);
            cmd.ExecuteNonQuery();
        }

        public static void updateLXBMID(OleDbCommand cmd, String val)
        {
            string sql = "update 下发系统设置 set 值=@a where 字段='遴选部门ID'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", val);
            cmd.ExecuteNonQuery();
        }

        public static void updateISTMDW(OleDbCommand cmd, String val)
        {
            string sql = "update 下发系统设置 set 值=@a where 字段='是否提名单位'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", val);
            cmd.ExecuteNonQuery();
        }

        public static void updateTJDWMC(OleDbCommand cmd, String val)
        {
            string sql = "update 下发系统设置 set 值=@a where 字段='推荐单位名称'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", val);
            cmd.ExecuteNonQuery();
        }


        //-------------------------------候选人---------

        public static DataTable getValidXuebu(OleDbCommand cmd)
        {
            // Returns only 学部 rows flagged 是否有效='是', with just the ID and 名称 columns, so inactive
            // entries never reach a list built from this table.
            string sql = "select ID,名称 from 字典学部 where 是否有效='是'";
            cmd.CommandText = sql;
            return getData(cmd);
        }
        public static DataTable getValidXuebuCustom(OleDbCommand cmd)
        {
            // Access's & operator joins 编码, a literal '|' and 名称 into one column that is still
            // called 名称. For example, a row with 编码 '01' and 名称 'A' yields '01|A'. Callers can
            // bind to 名称 exactly as they would with getValidXuebu.
            string sql = "select ID,编码&'|'&名称 as 名称 from 字典学部 where 是否有效='是'";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getXuebuById(OleDbCommand cmd, string id)
        {

            string sql = "select ID,名称 from 字典学部 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getYuanshiById(OleDbCommand cmd, string id)
        {
            // Returns every column of the 院士 row or rows whose ID equals id. An unknown id gives
            // an empty table.
            string sql = "select * from 院士 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getYuanshiByXuebuId(OleDbCommand cmd, string xuebuId)
        {
            // 学部ID may hold several IDs separated by commas, so one exact match and three LIKE
            // patterns are combined with OR. Take xuebuId "3": @a matches the value "3", @b
            // ("%3,%") matches "3,5", @c ("%,3,%") matches "1,3,5", and @d ("%,3%") matches "1,3".
            // Results are sorted by 姓名.
            string sql = "select * from 院士 where (学部ID=@a or 学部ID like @b or 学部ID like @c or 学部ID like @d) order by 姓名";
            cmd.CommandText = sql;
            // Only @a maps null to "". In the patterns below, string concatenation already turns a
            // null xuebuId into "", which leaves "%,%", "%,,%" and "%,%", and those match any 学部ID
            // that contains a comma.
            cmd.Parameters.AddWithValue("@a", xuebuId ?? "");
            cmd.Parameters.AddWithValue("@b", "%" + xuebuId + ",%");
            cmd.Parameters.AddWithValue("@c", "%," + xuebuId + ",%");
            cmd.Parameters.AddWithValue("@d", "%," + xuebuId + "%");
            return getData(cmd);
        }

        public static DataTable getYuanshiByXuebuId1(OleDbCommand cmd, string xuebuId,List<string> ids)
        {
            // Same 学部 matching as getYuanshiByXuebuId, but it also leaves out the academicians
            // whose IDs are in ids. Those IDs are written into the SQL text as they are, unquoted
            // and separated by commas, so each entry must be a bare number in string form. With an
            // empty list the parentheses after NOT IN stay empty.
            string sql = "select * from 院士 where (学部ID=@a or 学部ID like @b or 学部ID like @c or 学部ID like @d) and ID not in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                // The comma is added after every entry except the last. For ids {4, 9} the text
                // becomes "not in (4,9)".
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 姓名";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", xuebuId ?? "");
            cmd.Parameters.AddWithValue("@b", "%" + xuebuId + ",%");
            cmd.Parameters.AddWithValue("@c", "%," + xuebuId + ",%");
            cmd.Parameters.AddWithValue("@d", "%," + xuebuId + "%");
            return getData(cmd);
        }

        public static void insertCandidate(OleDbCommand cmd, Dictionary<string, object> param)
        {
            // Inserts the core candidate row from a Dictionary<string, object>. Key uuid fills
            // 候选人UUID, year fills 增选年度, type and number fill the document fields, xuebu fills
            // 拟提名学部ID, lxbulb fills 提名渠道ID, dwmc and dmfzr fill the recommending unit's name and
            // head, and bmid fills 遴选部门ID. Every key must be present or the indexer throws
            // KeyNotFoundException.
            string sql = "insert into 候选人 (候选人UUID,增选年度,证件类型,证件号码,性别,出生日期,拟提名学部ID,提名渠道ID,推荐单位名称,推荐单位负责人,遴选部门ID,姓名) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j,@k,@l)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["uuid"]);
            cmd.Parameters.AddWithValue("@b", param["year"]);
            cmd.Parameters.AddWithValue("@c", param["type"]);
            cmd.Parameters.AddWithValue("@d", param["number"]);
            cmd.Parameters.AddWithValue("@e", param["gender"]);
            cmd.Parameters.AddWithValue("@f", param["birth"]);
            cmd.Parameters.AddWithValue("@g", param["xuebu"]);
            cmd.Parameters.AddWithValue("@h", param["lxbulb"]);
            cmd.Parameters.AddWithValue("@i", param["dwmc"]);
            cmd.Parameters.AddWithValue("@j", param["dmfzr"]);
            cmd.Parameters.AddWithValue("@k", param["bmid"]);
            cmd.Parameters.AddWithValue("@l", param["name"]);

            cmd.ExecuteNonQuery();

        }

        public static void updateCandidate(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Builds one UPDATE of the candidate with the given ID. The plain text columns and the
            // four flags near the end are always written. Each optional lookup-ID column (民族ID,
            // 籍贯国家ID and the others below) is added only when its key holds a non-empty string, so
            // an empty choice leaves the stored ID as it was. Every key from a to A0, plus w, must
            // exist in param, optional ones included, or the indexer throws KeyNotFoundException.
            string sql = "update 候选人 set 姓名=@a,拟提名学部ID=@b,性别=@c,出生日期=@d,证件类型=@f,证件号码=@g,籍贯地区=@j,出生地地区=@m,技术职称其他=@o,专业专长=@s" +
                ",工程院提名历史=@t,科学院提名历史=@u";
            if (param["e"] != "")
            {
                sql += ",民族ID=@e";
            }
            if (param["h"] != "")
            {
                sql += ",籍贯国家ID=@h";
            }
            if (param["i"] != "")
            {
                sql += ",籍贯省市ID=@i";
            }
            if (param["k"] != "")
            {
                sql += ",出生地国家ID=@k";
            }
            if (param["n"] != "")
            {
                sql += ",技术职称ID=@n";
            }
            if (param["p"] != "")
            {
                sql += ",一级学科ID=@p";
            }
            if (param["q"] != "")
            {
                sql += ",二级学科ID=@q";
            }
            if (param["v"] != "")
            {
                sql += ",学科ID=@v";
            }
            if (param["l"] != "")
            {
                sql += ",出生地省市ID=@l";
            }
            if (param["r"] != "")
            {
                sql += ",三级学科ID=@r";
            }

            // These four columns and the WHERE on @w come after all optional columns. This fixes
            // their position in the placeholder order, and the parameter list below repeats that
            // order.
            sql += ",党派=@x,百千万人才工程=@y,长江学者=@z,杰青=@A0";
            sql += " where ID = @w";

            cmd.CommandText = sql;

            // Parameters are added in exactly the order their placeholders appear above, because
            // OleDb binds them by position. That order is a, b, c, d, f, g, j, m, o, s, t, u, then
            // the optional e, h, i, k, n, p, q, v, l, r, then x, y, z, A0 and finally w. Each
            // condition below must stay identical to the one that built the SET clause, or every
            // later value shifts by one column.
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            // The birth-date text is passed through util.StringUtils.parse before binding, so @d
            // receives that method's result instead of the raw string from the dictionary.
            cmd.Parameters.AddWithValue("@d", util.StringUtils.parse( param["d"]));
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@j", param["j"]);
            cmd.Parameters.AddWithValue("@m", param["m"]);
            cmd.Parameters.AddWithValue("@o", param["o"]);
            cmd.Parameters.AddWithValue("@s", param["s"]);
            cmd.Parameters.AddWithValue("@t", param["t"]);
            cmd.Parameters.AddWithValue("@u", param["u"]);
            if (param["e"] != "")
            {
                cmd.Parameters.AddWithValue("@e", param["e"]);
            }
            if (param["h"] != "")
            {
                cmd.Parameters.AddWithValue("@h", param["h"]);
            }
            if (param["i"] != "")
            {
                cmd.Parameters.AddWithValue("@i", param["i"]);
            }
            if (param["k"] != "")
            {
                cmd.Parameters.AddWithValue("@k", param["k"]);
            }
            if (param["n"] != "")
            {
                cmd.Parameters.AddWithValue("@n", param["n"]);
            }
            if (param["p"] != "")
            {
                cmd.Parameters.AddWithValue("@p", param["p"]);
            }
            if (param["q"] != "")
            {
                cmd.Parameters.AddWithValue("@q", param["q"]);
            }
            if (param["v"] != "")
            {
                cmd.Parameters.AddWithValue("@v", param["v"]);
            }
            if (param["l"] != "")
            {
                cmd.Parameters.AddWithValue("@l", param["l"]);
            }
            if (param["r"] != "")
            {
                cmd.Parameters.AddWithValue("@r", param["r"]);
            }
            cmd.Parameters.AddWithValue("@x", param["x"]);
            cmd.Parameters.AddWithValue("@y", param["y"]);
            cmd.Parameters.AddWithValue("@z", param["z"]);
            cmd.Parameters.AddWithValue("@A0", param["A0"]);
            cmd.Parameters.AddWithValue("@w", param["w"]);


            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateByTypeAndNumberAndNotId(OleDbCommand cmd, string id, string type, string idCard)
        {
            // Looks for other non-deleted candidates with the same document type and number,
            // leaving out the row being edited by ID. An empty result means no other active
            // candidate uses that pair.
            string sql = "select * from 候选人 where 是否删除='否' and ID<>@a  and 证件类型=@b and  证件号码=@c";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.Parameters.AddWithValue("@b", type);
            cmd.Parameters.AddWithValue("@c", idCard);
            return getData(cmd);
        }

        public static void updateCandidate4Setting(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // There is no ID filter here, so every non-deleted candidate receives the same 提名渠道ID,
            // recommending-unit name, unit head and 遴选部门ID. Soft-deleted rows keep their old
            // values.
            string sql = "update 候选人 set 提名渠道ID=@a,推荐单位名称=@b,推荐单位负责人=@c,遴选部门ID=@d where 是否删除='否'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.ExecuteNonQuery();
        }
        public static void updateCandidate4Setting1(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Same bulk update over all non-deleted candidates, but 推荐单位名称 and 推荐单位负责人 are left
            // unchanged. Only keys a and d are read.
            string sql = "update 候选人 set 提名渠道ID=@a,遴选部门ID=@d where 是否删除='否'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.ExecuteNonQuery();
        }

        public static void updateCandidate4Xueli(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // 是否有博士后经历 is always set. Each ID/其他 pair is added only when its ID key (b, d, f or h)
            // is non-empty. When it is, both members of the pair are written, so the free-text 其他
            // column is never updated on its own.
            string sql = "update 候选人 set 是否有博士后经历=@a";
            if (param["b"] != "")
            {
                sql += ",第一学历ID=@b,第一学历其他=@c";
            }
            if (param["d"] != "")
            {
                sql += ",第一学位ID=@d,第一学位其他=@e";
            }
            if (param["f"] != "")
            {
                sql += ",最高学历ID=@f,最高学历其他=@g";
            }
            if (param["h"] != "")
            {
                sql += ",最高学位ID=@h,最高学位其他=@i";
            }
            sql += " where ID=@j";
            cmd.CommandText = sql;

            // These parameter names have no @ prefix. OleDb ignores names for text commands and
            // binds by order, so what matters is that the additions follow the SET clause and end
            // with j for the WHERE.
            cmd.Parameters.AddWithValue("a", param["a"]);
            if (param["b"] != "")
            {
                cmd.Parameters.AddWithValue("b", param["b"]);
                cmd.Parameters.AddWithValue("c", param["c"]);
            }
            if (param["d"] != "")
            {
                cmd.Parameters.AddWithValue("d", param["d"]);
                cmd.Parameters.AddWithValue("e", param["e"]);
            }
            if (param["f"] != "")
            {
                cmd.Parameters.AddWithValue("f", param["f"]);
                cmd.Parameters.AddWithValue("g", param["g"]);
            }
            if (param["h"] != "")
            {
                cmd.Parameters.AddWithValue("h", param["h"]);
                cmd.Parameters.AddWithValue("i", param["i"]);
            }
            cmd.Parameters.AddWithValue("j", param["j"]);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateCountByTypeAndNumber(OleDbCommand cmd, string type, string numberTxt)
        {
            // Returns one row with a single column, total, holding the number of non-deleted
            // candidates with that type and number. When none match, total is 0 rather than the
            // table being empty.
            string sql = "select count(*) as total from 候选人 where 证件类型=@a and 证件号码=@b and 是否删除='否'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", type);
            cmd.Parameters.AddWithValue("@a", numberTxt);

            return Sql.getData(cmd);
        }

        public static DataTable getCandidateList(OleDbCommand cmd)
        {
            // The joins to 字典学部 and 字典提名渠道 are written as WHERE conditions, so they act as inner
            // joins. A candidate whose 拟提名学部ID or 提名渠道ID has no matching dictionary row does not
            // appear. Soft-deleted rows are left out, and results follow ascending ID.
            string sql = "select a.ID,a.候选人UUID, 姓名,性别,出生日期,证件类型,证件号码,b.名称 as 名称,推荐单位名称,推荐单位负责人,遴选委员会UUID ,遴选得票数,提名渠道ID,c.名称 as 渠道 from 候选人 a,字典学部 b,字典提名渠道 c where a.拟提名学部ID=b.ID and c.ID=a.提名渠道ID and a.是否删除='否' order by a.ID";
            cmd.CommandText = sql;
            return Sql.getData(cmd);
        }

        public static DataTable getCandidateListNotXuebu(OleDbCommand cmd)
        {
            // No dictionary is joined and the raw 拟提名学部ID is returned instead of a name.
            // Non-deleted candidates whose 学部 or channel has no dictionary match therefore still
            // appear here, while getCandidateList drops them.
            string sql = "select a.ID,a.候选人UUID, 姓名,性别,出生日期,证件类型,证件号码,拟提名学部ID,推荐单位名称,推荐单位负责人,遴选委员会UUID ,遴选得票数,提名渠道ID from 候选人 a where a.是否删除='否'  order by a.ID";
            cmd.CommandText = sql;
            return Sql.getData(cmd);
        }

        public static void deleteCandidate(OleDbCommand cmd, string ID)
        {
            // This is a soft delete: the row stays in 候选人 with 是否删除 set to '是'. The list and
            // duplicate-check queries filter on '否', so it drops out of them, while its
            // child-table rows are left in place.
            string sql = "update 候选人 set 是否删除='是' where ID=@ID";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@ID", ID);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateByID(OleDbCommand cmd, string id)
        {
            // 是否删除 is not checked, so this returns the row even after the candidate has been
            // soft-deleted.
            string sql = "select * from 候选人 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }
        public static DataTable getCandidateByUUID(OleDbCommand cmd, string uuid)
        {
            string sql = "select * from 候选人 where 候选人UUID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", uuid);
            return getData(cmd);
        }

        public static void updateCandidateWyh(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // The dictionary keys are crossed relative to the placeholders: key b supplies the
            // committee UUID (@a) and key a supplies the candidate ID (@b).
            string sql = "update  候选人 set 遴选委员会UUID=@a where ID=@b";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["b"]);
            cmd.Parameters.AddWithValue("@b", param["a"]);
            cmd.ExecuteNonQuery();
        }

        public static void updateCandidateTicketCount(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Same key layout as updateCandidateWyh: key b is the vote count and key a is the
            // candidate ID.
            string sql = "update  候选人 set 遴选得票数=@a where ID=@b";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["b"]);
            cmd.Parameters.AddWithValue("@b", param["a"]);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateByWyhUUID(OleDbCommand cmd, string wyUUID)
        {
            // Returns all candidates assigned to one committee UUID. 是否删除 is not filtered, so
            // soft-deleted candidates still assigned to the committee are included.
            string sql = "select * from  候选人 where 遴选委员会UUID=@a ";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", wyUUID);
            return getData(cmd);
        }

        public static DataTable getCandidateByWyhUUIDOrder(OleDbCommand cmd, string wyUUID)
        {
            // Ranks a committee's candidates by 遴选得票数, highest first, and breaks ties by ascending
            // ID. With vote counts 12, 15 and 12 for IDs 8, 3 and 5, the order is 3, 5, 8.
            string sql = "select * from  候选人 where 遴选委员会UUID=@a order by 遴选得票数 desc,ID";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", wyUUID);
            return getData(cmd);
        }

        public static DataTable getCandidateListWithOpinion(OleDbCommand cmd)
        {
            // The inner query pairs non-deleted candidates with their 学部 name. The LEFT JOIN to
            // 候选人补充信息 keeps candidates that have no supplementary row; their 遴选部门意见 comes back as
            // DBNull.
            string sql = "select c.*,d.遴选部门意见 from (select a.ID,姓名,性别,名称,遴选委员会UUID,遴选得票数 from 候选人 a,字典学部 b where a.是否删除='否' and a.拟提名学部ID=b.ID)"
                + "c left join 候选人补充信息 d on c.ID=d.候选人ID";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static void updateCandidateGRSM(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Writes the four declaration columns in one statement for the candidate whose ID is
            // key e.
            string sql = "update 候选人 set 学风道德=@a,机关干部=@b,军队干部=@c,党政处分=@d where ID=@e";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateZhongyaochengguo(OleDbCommand cmd, string id)
        {
            // Result rows come back in whatever order the database returns them.
            // getKXExcelChengguo is the reader that sorts this table by 序号.
            string sql = "select * from 候选人主要成果 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateZhongyaochengguo(OleDbCommand cmd, string id)
        {
            // Removes every result row belonging to one candidate. This class has no per-row
            // update for 候选人主要成果, so changing the list means deleting rows here and inserting them
            // again one at a time.
            string sql = "delete from 候选人主要成果 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateZhongyaochengguo(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Keys a, b and c carry year, candidate ID and UUID. Key d fills 序号, which the sorted
            // readers use for ordering, and e, f and g fill the summary, contribution and title.
            string sql = "insert into 候选人主要成果 (增选年度,候选人ID,候选人UUID,序号,成果简介,个人主要贡献,成果名称) values(@a,@b,@c,@d,@e,@f,@g)";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.ExecuteNonQuery();
        }
        // ---------------------- 候选人联系方式

        public static void insertCandidateLXFS(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // The dictionary keys do not follow the column order. Year, candidate ID and UUID come
            // from keys l, m and n, while the contact fields from 移动电话 to 联系人联系方式 come from keys a
            // to k in column order. The additions below put each key's value on its positional
            // placeholder.
            string sql = "insert into 候选人联系信息 (增选年度,候选人ID,候选人UUID,移动电话,固定电话,传真,电子邮箱,通讯地址,邮政编码" +
                ",配偶姓名,家庭地址,家庭邮政编码,联系人姓名,联系人联系方式) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j,@k,@l,@m,@n)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["l"]);
            cmd.Parameters.AddWithValue("@b", param["m"]);
            cmd.Parameters.AddWithValue("@c", param["n"]);
            cmd.Parameters.AddWithValue("@d", param["a"]);
            cmd.Parameters.AddWithValue("@e", param["b"]);
            cmd.Parameters.AddWithValue("@f", param["c"]);
            cmd.Parameters.AddWithValue("@g", param["d"]);
            cmd.Parameters.AddWithValue("@h", param["e"]);
            cmd.Parameters.AddWithValue("@i", param["f"]);
            cmd.Parameters.AddWithValue("@j", param["g"]);
            cmd.Parameters.AddWithValue("@k", param["h"]);
            cmd.Parameters.AddWithValue("@l", param["i"]);
            cmd.Parameters.AddWithValue("@m", param["j"]);
            cmd.Parameters.AddWithValue("@n", param["k"]);
            cmd.ExecuteNonQuery();
        }

        public static void deleteCandidateLXFS(OleDbCommand cmd, string lxId)
        {
            // Deletes a single contact row by its own ID. deleteCandidateLXFSByUser below removes
            // all rows of one candidate instead.
            string sql = "delete from 候选人联系信息 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", lxId);
            cmd.ExecuteNonQuery();
        }

        public static void deleteCandidateLXFSByUser(OleDbCommand cmd, string userId)
        {
            string sql = "delete from 候选人联系信息 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", userId);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateLXFS(OleDbCommand cmd, string candidateId)
        {
            string sql = "select * from 候选人联系信息 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", candidateId);
            return getData(cmd);
        }
        //------------------------------------------ 工作单位

        public static void insertCandidateWork(OleDbCommand cmd, Dictionary<string, object> param)
        {
            // The dictionary holds objects, so each optional check converts its value with
            // ToString. A null value for key l, m, o, q or r therefore throws
            // NullReferenceException instead of counting as empty. A non-empty value adds its
            // column: 国家ID for l, 省市ID for m, 单位性质ID for o, 部门类别ID for q and 所属部门ID for r.
            string sql = "insert into 候选人工作单位 (增选年度,候选人ID,候选人UUID,全称,简称,技术职务,行政职务,通讯地址,邮编,电话,传真";
            if (param["l"].ToString() != "")
            {
                sql += ",国家ID";
            }
            if (param["m"].ToString() != "")
            {
                sql += ",省市ID";
            }
            sql += ",地区";
            if (param["o"].ToString() != "")
            {
                sql += ",单位性质ID";
            }
            if (param["q"].ToString() != "")
            {
                sql += ",部门类别ID";
            }
            if (param["r"].ToString() != "")
            {
                sql += ",所属部门ID";
            }
            // 地区 (key n) and the last four columns are always present. The VALUES list below is
            // built with the same conditions in the same order, so the Nth column always lines up
            // with the Nth placeholder.
            sql += ",所属部门其他,企业类别,是否医院,是否中管干部) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j,@k";
            if (param["l"].ToString() != "")
            {
                sql += ",@l";
            }
            if (param["m"].ToString() != "")
            {
                sql += ",@m";
            }
            sql += ",@n";
            if (param["o"].ToString() != "")
            {
                sql += ",@o";
            }
            if (param["q"].ToString() != "")
            {
                sql += ",@q";
            }
            if (param["r"].ToString() != "")
            {
                sql += ",@r";
            }
            sql += ",@s,@t,@u,@v)";

            cmd.CommandText = sql;
            // Parameters follow the same sequence as the placeholders: a to k, then l and m if
            // present, then n, then o, q and r if present, then s to v.
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.Parameters.AddWithValue("@j", param["j"]);
            cmd.Parameters.AddWithValue("@k", param["k"]);
            if (param["l"].ToString() != "")
            {
                cmd.Parameters.AddWithValue("@l", param["l"]);
            }
            if (param["m"].ToString() != "")
            {
                cmd.Parameters.AddWithValue("@m", param["m"]);
            }
            cmd.Parameters.AddWithValue("@n", param["n"]);
            if (param["o"].ToString() != "")
            {
                cmd.Parameters.AddWithValue("@o", param["o"]);
            }
            if (param["q"].ToString() != "")
            {
                cmd.Parameters.AddWithValue("@q", param["q"]);
            }
            if (param["r"].ToString() != "")
            {
                cmd.Parameters.AddWithValue("@r", param["r"]);
            }
            cmd.Parameters.AddWithValue("@s", param["s"]);
            cmd.Parameters.AddWithValue("@t", param["t"]);
            cmd.Parameters.AddWithValue("@u", param["u"]);
            cmd.Parameters.AddWithValue("@v", param["v"]);
            cmd.ExecuteNonQuery();
        }

        public static void deleteCandidateWork(OleDbCommand cmd, string workId)
        {
            string sql = "delete from 候选人工作单位 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", workId);
            cmd.ExecuteNonQuery();
        }

        public static void deleteCandidateWorkByUser(OleDbCommand cmd, string userId)
        {
            string sql = "delete from 候选人工作单位 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", userId);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateWork(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人工作单位 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getDICDWXZ(OleDbCommand cmd)
        {
            // Returns the whole 字典单位性质 table with no validity filter or ordering.
            string sql = "select * from 字典单位性质";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        //----------------------------------所属党派-----
        public static DataTable getCandidateDangpaiList(OleDbCommand cmd, string id)
        {
            // Party rows of one candidate, sorted by 序号 so they come back in the order they were
            // numbered when inserted.
            string sql = "select * from 候选人所属党派 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateDangpai(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人所属党派 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateDangpai(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Keys a to i fill the columns in the order listed. 党派ID (e) and 党派名称 (f) are stored
            // side by side, so the name is kept even if the dictionary entry changes later.
            string sql = "insert into 候选人所属党派 (增选年度,候选人ID,候选人UUID,序号,党派ID,党派名称,党内职务,起始日期,截止日期) values(@a,@b,@c,@d,@e,@f,@g,@h,@i)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.ExecuteNonQuery();
        }


        //---------------------------------------------------主要经历------------------------
        public static DataTable getCandidateJingliList(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人主要经历 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateJingli(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人主要经历 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateJingli(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // 国家ID (key g) and 职称ID (key k) are added only when non-empty. Keys h, i, j, m and l
            // then fill 单位, 行政职务, 技术职务, 主要科研工作 and 职称其他, so m and l are swapped relative to
            // alphabetical order.
            string sql = "insert into 候选人主要经历 (增选年度,候选人ID,候选人UUID,序号,开始年月,结束年月";
            if (param["g"] != "")
            {
                sql += ",国家ID";
            }
            if (param["k"] != "")
            {
                sql += ",职称ID";
            }
            sql += ",单位,行政职务,技术职务,主要科研工作,职称其他) values(@a,@b,@c,@d,@e,@f";
            if (param["g"] != "")
            {
                sql += ",@g";
            }
            if (param["k"] != "")
            {
                sql += ",@k";
            }
            sql += ",@h,@i,@j,@m,@l)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            // The optional parameters are added after f and before h, the same place their
            // placeholders take in the VALUES list.
            if (param["g"] != "")
            {
                cmd.Parameters.AddWithValue("@g", param["g"]);
            }
            if (param["k"] != "")
            {
                cmd.Parameters.AddWithValue("@k", param["k"]);
            }
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.Parameters.AddWithValue("@j", param["j"]);
            cmd.Parameters.AddWithValue("@m", param["m"]);
            cmd.Parameters.AddWithValue("@l", param["l"]);
            cmd.ExecuteNonQuery();
        }

        //---------------------------------------------------------主要兼职--------------

        public static DataTable getCandidateJianzhiList(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人主要兼职 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateJianzhi(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人主要兼职 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateJianzhi(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Keys a to h fill the eight listed columns in order. There are no optional columns
            // here.
            string sql = "insert into 候选人主要兼职 (增选年度,候选人ID,候选人UUID,序号,开始年月,结束年月,单位名称,职务) values(@a,@b,@c,@d,@e,@f,@g,@h)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.ExecuteNonQuery();
        }

        //---------------------------------------------社会职务---------------
        public static DataTable getCandidateShehuizhiwuList(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人社会职务 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateShehuizhiwu(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人社会职务 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateShehuizhiwu(OleDbCommand cmd, Dictionary<string, string> param)
        {
            string sql = "";
            // Two fixed statements instead of a built one. When key i, the 省市ID, is empty, that
            // column is left out of the insert; otherwise it is inserted between 类别 and 身份及职务, and
            // @i is added at the matching position.
            if (param["i"] == "")
            {
                sql = "insert into 候选人社会职务 (增选年度,候选人ID,候选人UUID,序号,开始年月,结束年月,单位,类别,身份及职务) values(@a,@b,@c,@d,@e,@f,@g,@h,@j)";

                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@a", param["a"]);
                cmd.Parameters.AddWithValue("@b", param["b"]);
                cmd.Parameters.AddWithValue("@c", param["c"]);
                cmd.Parameters.AddWithValue("@d", param["d"]);
                cmd.Parameters.AddWithValue("@e", param["e"]);
                cmd.Parameters.AddWithValue("@f", param["f"]);
                cmd.Parameters.AddWithValue("@g", param["g"]);
                cmd.Parameters.AddWithValue("@h", param["h"]);
                cmd.Parameters.AddWithValue("@j", param["j"]);
                cmd.ExecuteNonQuery();
            }
            else
            {
                sql = "insert into 候选人社会职务 (增选年度,候选人ID,候选人UUID,序号,开始年月,结束年月,单位,类别,省市ID,身份及职务) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j)";

                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@a", param["a"]);
                cmd.Parameters.AddWithValue("@b", param["b"]);
                cmd.Parameters.AddWithValue("@c", param["c"]);
                cmd.Parameters.AddWithValue("@d", param["d"]);
                cmd.Parameters.AddWithValue("@e", param["e"]);
                cmd.Parameters.AddWithValue("@f", param["f"]);
                cmd.Parameters.AddWithValue("@g", param["g"]);
                cmd.Parameters.AddWithValue("@h", param["h"]);
                cmd.Parameters.AddWithValue("@i", param["i"]);
                cmd.Parameters.AddWithValue("@j", param["j"]);
                cmd.ExecuteNonQuery();
            }
        }
        //--------------------候选人补充信息--------

        public static void insertCandidateBuchong(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Creates the supplementary row with only candidate ID, UUID and year. Every other
            // 候选人补充信息 method in this class is an UPDATE keyed on 候选人ID, so none of them has any
            // effect for a candidate until this row exists.
            string sql = "insert into 候选人补充信息 (候选人ID,候选人UUID,增选年度) values(@a,@b,@c)";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateBuchong(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人补充信息 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);

        }

        /// <summary>
        /// The byte array binds to the document column as binary data.
        /// clearCandidateBuchongAchievement sets the same column back to null.
        /// </summary>
        public static void updateCandidateBuchongAchievement(OleDbCommand cmd, string id, byte[] value)
        {
            string sql = "update 候选人补充信息 set 主要成就文档=@a where 候选人ID=@b";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", value);
            cmd.Parameters.AddWithValue("@b", id);
            cmd.ExecuteNonQuery();
        }

        public static void updateCandidateBuchongDWSHYJ(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // The WHERE placeholder @c comes last in the text, so key c is added last even though
            // d and e come alphabetically after it.
            string sql = "update 候选人补充信息 set 单位审核意见=@a,单位审核意见条形码=@b,单位密级时限=@d,单位附件密级=@e where 候选人ID=@c";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.ExecuteNonQuery();
        }

        public static void updateCandidateBuchongDWSHYJNew(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // When key c, the 密级时限, is empty, only 单位附件密级 is updated and the stored time limit is
            // left unchanged. clearCandidateBuchongMJYear is the method that sets it to null.
            if (param["c"] == "")
            {
                string sql = "update 候选人补充信息 set 单位附件密级=@a where 候选人ID=@b";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@a", param["a"]);
                cmd.Parameters.AddWithValue("@b", param["b"]);
            }
            else
            {
                string sql = "update 候选人补充信息 set 单位附件密级=@a,单位密级时限=@c where 候选人ID=@b";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@a", param["a"]);
                cmd.Parameters.AddWithValue("@c", param["c"]);
                cmd.Parameters.AddWithValue("@b", param["b"]);

            }
            
            cmd.ExecuteNonQuery();
        }

        public static void updateCandidateBuchongTJDWYJ(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // The placeholder order is b, c, then a in the WHERE, and the parameters are added in
            // that order, with key a as the candidate ID.
            string sql = "update 候选人补充信息 set 推荐单位意见 =@b,推荐单位意见条形码=@c where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.ExecuteNonQuery();

        }

        public static void clearCandidateBuchongAchievement(OleDbCommand cmd, string id)
        {
            string sql = "update 候选人补充信息 set 主要成就文档 =null where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void clearCandidateBuchongMJYear(OleDbCommand cmd, string id)
        {
            string sql = "update 候选人补充信息 set 单位密级时限 =null where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void updateCandidateBuchongHeadImg(OleDbCommand cmd, byte[] bt, string id)
        {
            // Stores the photo bytes in 照片 for the candidate whose ID is id. The bt argument comes
            // first because @a comes first in the text.
            string sql = "update 候选人补充信息 set 照片 =@a where 候选人ID=@b";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", bt);
            cmd.Parameters.AddWithValue("@b", id);
            cmd.ExecuteNonQuery();

        }

        public static void updateCandidateBuchongLxOpinion(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Key c supplies the opinion text and key a the candidate ID.
            string sql = "update 候选人补充信息 set 遴选部门意见 =@a where 候选人ID=@b";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["c"]);
            cmd.Parameters.AddWithValue("@b", param["a"]);
            cmd.ExecuteNonQuery();

        }

        // ---------提名院士列表
        public static DataTable getTMYS(OleDbCommand cmd, string id)
        {
            // Returns the nominating-academician rows of one candidate, unsorted. getFMData and
            // GetCandidateExportEntities sort these rows by 序号.
            string sql = "select * from 候选人提名院士 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteYuanshiyijian(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人提名院士 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertYuanshiyijian(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Keys e and f hold the academician's ID and 学部ID, and key h stores the academician's
            // name alongside them in the same row.
            string sql = "insert into 候选人提名院士 (增选年度,候选人ID,候选人UUID,序号,提名院士ID,提名院士所在学部ID,提名院士意见,提名院士姓名) values(@a,@b,@c,@d,@e,@f,@g,@h)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.ExecuteNonQuery();
        }

        //--------------------------------- 主要学历

        public static DataTable getCandidateZhuyaoxueliList(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人主要学历 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateXueli(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人主要学历 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateXueli(OleDbCommand cmd, Dictionary<string, string> param)
        {
            string sql = "";
            // 国家ID (g), 学历ID (j) and 学位ID (l) are added only when non-empty. 学校 and 专业 come from
            // keys h and i, and the trailing 学位其他 and 学历其他 come from keys m and k.
            sql = "insert into 候选人主要学历 (增选年度,候选人ID,候选人UUID,序号,开始年月,结束年月,学校,专业";
            if (param["g"] != "")
            {
                sql += ",国家ID";
            }
            if (param["j"] != "")
            {
                sql += ",学历ID";
            }
            if (param["l"] != "")
            {
                sql += ",学位ID";
            }
            sql += ",学位其他,学历其他) values(@a,@b,@c,@d,@e,@f,@h,@i";
            if (param["g"] != "")
            {
                sql += ",@g";
            }
            if (param["j"] != "")
            {
                sql += ",@j";
            }
            if (param["l"] != "")
            {
                sql += ",@l";
            }
            sql += ",@m,@k)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            // h and i are added before the optional g, j and l because their placeholders come
            // right after f in the VALUES list.
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            if (param["g"] != "")
            {
                cmd.Parameters.AddWithValue("@g", param["g"]);
            }
            if (param["j"] != "")
            {
                cmd.Parameters.AddWithValue("@j", param["j"]);
            }
            if (param["l"] != "")
            {
                cmd.Parameters.AddWithValue("@l", param["l"]);
            }
            cmd.Parameters.AddWithValue("@m", param["m"]);
            cmd.Parameters.AddWithValue("@k", param["k"]);
            cmd.ExecuteNonQuery();
        }

        //-----------------------科技奖项--------

        public static DataTable getCandidateAwardList(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人科技奖项 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateAward(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人科技奖项 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateAward(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Keys a to m fill the thirteen columns in the order they are listed. The insert has
            // no optional parts.
            string sql = "insert into 候选人科技奖项(增选年度,候选人ID,候选人UUID,序号,获奖年份,奖项名称,获奖等级,获奖类别,排名,证书号码,主要贡献,主要合作者,有关情况) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j,@k,@l,@m)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.Parameters.AddWithValue("@j", param["j"]);
            cmd.Parameters.AddWithValue("@k", param["k"]);
            cmd.Parameters.AddWithValue("@l", param["l"]);
            cmd.Parameters.AddWithValue("@m", param["m"]);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateInventList(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人发明专利 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateInvent(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人发明专利 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateInvent(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Same fixed thirteen-key layout as insertCandidateAward, but for 候选人发明专利. Key a is
            // the year and d is 序号.
            string sql = "insert into 候选人发明专利(增选年度,候选人ID,候选人UUID,序号,年份,名称,专利号,专利类型,发明人,主要合作者,排名,主要作用,主要贡献) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j,@k,@l,@m)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.Parameters.AddWithValue("@j", param["j"]);
            cmd.Parameters.AddWithValue("@k", param["k"]);
            cmd.Parameters.AddWithValue("@l", param["l"]);
            cmd.Parameters.AddWithValue("@m", param["m"]);
            cmd.ExecuteNonQuery();
        }

        //---------------------------------------论文专著------------------

        public static DataTable getCandidateEssayList(OleDbCommand cmd, string id)
        {
            string sql = "select * from 候选人论文专著 where 候选人ID=@a order by 序号";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static void deleteCandidateEssay(OleDbCommand cmd, string id)
        {
            string sql = "delete from 候选人论文专著 where 候选人ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            cmd.ExecuteNonQuery();
        }

        public static void insertCandidateEssay(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Keys e and f are publication year and title. Keys i and j fill the 通讯作者 and 第一作者
            // columns, in that order.
            string sql = "insert into 候选人论文专著(增选年度,候选人ID,候选人UUID,序号,发表年份,著作名称,排名,主要合作者,通讯作者,第一作者,发表刊物,有关情况,主要贡献) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j,@k,@l,@m)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.Parameters.AddWithValue("@j", param["j"]);
            cmd.Parameters.AddWithValue("@k", param["k"]);
            cmd.Parameters.AddWithValue("@l", param["l"]);
            cmd.Parameters.AddWithValue("@m", param["m"]);
            cmd.ExecuteNonQuery();
        }

        /*------------------------------------------------基础信息--------------------*/

        public static DataTable getDICCYXZ(OleDbCommand cmd)
        {
            string sql = "select * from 字典产业性质";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDICDWBM(OleDbCommand cmd)
        {
            string sql = "select * from 字典单位部门";

            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDICBW(OleDbCommand cmd, string dwbmId)
        {
            // Returns only valid 部委 entries under one 单位部门ID, sorted by 编码.
            string sql = "select * from 字典部委 where 单位部门ID=@a and 是否有效='是' order by 编码";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", dwbmId);
            return getData(cmd);
        }

        public static DataTable getDICBWBYId(OleDbCommand cmd, string id)
        {
            string sql = "select * from 字典部委 where ID=@a";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getDICBWByNomation(OleDbCommand cmd, string nominaId)
        {

            // Unlike getDICBW, this query does not filter on 是否有效, so inactive 部委 rows linked to
            // the channel are returned as well.
            string sql = "select * from 字典部委 where 提名渠道ID=@a order by 编码";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", nominaId);
            return getData(cmd);
        }

        public static DataTable getDicNomation(OleDbCommand cmd)
        {
            // Valid channels sorted by 编码. getDicNomationNotBlank returns the same rows minus a
            // single fixed ID.
            string sql = "select * from 字典提名渠道 where 是否有效='是' order by 编码";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDicNomationNotBlank(OleDbCommand cmd)
        {
            string sql = "select * from 字典提名渠道 where ID<>6 and 是否有效='是' order by 编码";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getQUDAOById(OleDbCommand cmd,string id)
        {
            string sql = "select * from 字典提名渠道 where ID =@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getProvinceCityByJibie(OleDbCommand cmd, string val)
        {

            // Filters the region dictionary by its 级别 column. getProvinceCityByParentID then
            // narrows a level down to the children of one 属地ID.
            string sql = "select * from 字典省市地区 where 级别=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", val);
            return getData(cmd);
        }

        public static DataTable getProvinceCityByParentID(OleDbCommand cmd, string val)
        {

            string sql = "select * from 字典省市地区 where 属地ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", val);
            return getData(cmd);
        }

        public static DataTable getProvinceByID(OleDbCommand cmd,string val)
        {
            string sql = "select * from 字典省市地区 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", val);
            return getData(cmd);
        }

        public static DataTable getCountry(OleDbCommand cmd)
        {
            string sql = "select * from 字典国家";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getCountryById(OleDbCommand cmd, string id)
        {
            string sql = "select * from 字典国家 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getDicDangpai(OleDbCommand cmd, string type)
        {

            // The value "0" selects every valid party regardless of 类别. Any other value is bound
            // as the 类别 to match.
            if (type == "0")
            {
                string sql = "select * from 字典党派 where  是否有效=1";
                cmd.CommandText = sql;
            }
            else
            {
                string sql = "select * from 字典党派 where 类别=@type  and 是否有效=1";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@type", type);
            }

            return getData(cmd);
        }

        public static DataTable getDicDangpaiByIds(OleDbCommand cmd,string ids)
        {
            // ids is written into the SQL text as given, so it must already be a comma-separated
            // list such as "1,4,7". An empty string leaves the IN list empty.
            string sql = "select * from 字典党派 where ID in (" + ids + ") and 是否有效=1";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDicZhicheng(OleDbCommand cmd, string gaoji)
        {
            string sql = "";
            // "" selects all titles, "是" only the senior ones and "否" only the others, each sorted
            // by 编码. Any other value leaves sql as "", so the command is run with empty text.
            if (gaoji == "")
            {
                sql = "select * from 字典职称 order by 编码";
            }
            else if (gaoji == "是")
            {
                sql = "select * from 字典职称 where 是否高级='是'  order by 编码";
            }
            else if (gaoji == "否")
            {
                sql = "select * from 字典职称 where 是否高级='否'  order by 编码";
            }


            cmd.CommandText = sql;

            return getData(cmd);
        }

        public static DataTable getDicZhichengById(OleDbCommand cmd, string ID)
        {
            string sql = "select * from 字典职称 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", ID);
            return getData(cmd);
        }

        public static byte[] getPrintTemplate(OleDbCommand cmd, string key)
        {
            // Unlike the other readers, this one sets CommandText directly and returns bytes
            // rather than a table.
            cmd.CommandText = "select * from 打印模板 where 名称=@a";
            cmd.Parameters.AddWithValue("@a", key);

            // Takes the second column of the first matching row and casts it with as. If no
            // template has that 名称, Rows[0] throws; if the cell is DBNull or not binary, the
            // result is null.
            return getData(cmd).Rows[0][1] as byte[];
        }

        public static void updatePrintTemplate(OleDbCommand cmd, string key, object value)
        {
            // Overwrites 内容 for an existing 名称 only. A missing name updates nothing, and
            // insertPrintTemplate is the method that creates the row.
            string sql = "update 打印模板 set 内容=@a where 名称=@b";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", value);
            cmd.Parameters.AddWithValue("@b", key);

            cmd.ExecuteNonQuery();
        }

        public static void insertPrintTemplate(OleDbCommand cmd, string key, object value)
        {
            string sql = "insert into 打印模板 (名称,内容) values( @a,@b)";

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", key);
            cmd.Parameters.AddWithValue("@b", value);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getDicXueli(OleDbCommand cmd)
        {
            string sql = "select * from 字典学历 where 是否有效='是'";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDicXuewei(OleDbCommand cmd)
        {
            string sql = "select * from 字典学位 where 是否有效='是'";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDicXueweiById(OleDbCommand cmd, string id)
        {
            // The 是否有效 filter also applies to a lookup by ID, so an ID belonging to an inactive 学位
            // returns an empty table.
            string sql = "select * from 字典学位 where ID=@a and 是否有效='是'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getDicAward(OleDbCommand cmd)
        {
            string sql = "select * from 字典奖别";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDicNational(OleDbCommand cmd)
        {
            string sql = "select * from 字典民族";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        /// <summary>
        /// Overload that fetches one 民族 by ID. GetCandidateExportEntities calls it to turn 民族ID
        /// into a name.
        /// </summary>
        public static DataTable getDicNational(OleDbCommand cmd, string id)
        {
            string sql = "select * from 字典民族 where ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getDicXuekeByXuebu(OleDbCommand cmd, string xuebuId)
        {
            // Returns valid 学科 entries of one 学部. getDicXuekeByParentID then walks down the
            // hierarchy through 父学科ID.
            string sql = "select * from 字典学科 where 学部ID=@a and 是否有效='是'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", xuebuId);
            return getData(cmd);
        }

        public static DataTable getDicXuekeByParentID(OleDbCommand cmd, string parentId)
        {
            string sql = "select * from 字典学科 where 父学科ID=@a and 是否有效='是'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", parentId);
            return getData(cmd);
        }

        public static DataTable getDicXuekeByID(OleDbCommand cmd, string id)
        {
            string sql = "select * from 字典学科 where ID=@a and 是否有效='是'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", id);
            return getData(cmd);
        }

        public static DataTable getDicCasitYear(OleDbCommand cmd)
        {
            string sql = "select * from 字典科学院提名年份";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getDicSynolorYear(OleDbCommand cmd)
        {
            // Sorted by 年, while getDicCasitYear returns its table unordered.
            string sql = "select * from 字典工程院提名年份 order by 年";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        //-------------------------------------辅助数据处理------------------
        public static void deleteFromTable(OleDbCommand cmd, string table)
        {
            // The table name is joined into the SQL text, and with no WHERE every row of that
            // table is removed.
            string sql = "delete from " + table;

            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        //----------------------------

        public static List<entity.CandidateExportEntity> GetCandidateExportEntities(OleDbCommand cmd, List<int> ids)
        {
            // One nested query collects everything the export needs. Candidates are joined to 字典学部
            // in a WHERE, then left-joined to 字典职称, 候选人提名院士, 院士 (for names), 字典学科 and 候选人工作单位. The
            // result has one row per nominating academician, and further rows if the joins match
            // more than once. Rows are sorted by candidate ID and then 序号, so all rows of a
            // candidate are adjacent.
            string sql = "select n.*,r.全称 from (select m.*,n.名称 as 学科 from (select k.*,v.姓名  as 院士姓名 from (select x.* ,y.序号 ,y.提名院士ID from (select m.ID as 候选人ID,m.提名渠道ID,m.推荐单位名称,m.姓名,m.民族ID,m.性别,m.出生日期,m.学科ID,m.专业专长,m.学部名称,m.技术职称ID,m.技术职称其他,n.名称 as 职称名称 from (select a.ID,a.提名渠道ID,a.推荐单位名称,a.姓名,民族ID,性别,出生日期,学科ID,专业专长,技术职称ID,b.名称 as 学部名称,技术职称其他 from 候选人 a,字典学部 b where a.拟提名学部ID = b.ID) m left join 字典职称 n on m.技术职称ID = n.ID)x left join 候选人提名院士 y on x.候选人ID = y.候选人ID) k left join 院士 v on k.提名院士ID = v.ID) m left join 字典学科 n on m.学科ID=n.ID) n left join 候选人工作单位 r on n.候选人ID=r.候选人ID where(n.候选人ID = " + ids[0];
            // ids[0] starts the filter and every further ID adds an OR clause. For ids {3, 7, 9}
            // the text becomes "(n.候选人ID = 3 or n.候选人ID=7 or n.候选人ID=9)". An empty list throws
            // ArgumentOutOfRangeException at ids[0].
            if (ids.Count > 1)
            {
                for (int i = 1; i < ids.Count; i++)
                {
                    sql += " or n.候选人ID=" + ids[i];
                }
            }
            sql += ") order by n.候选人ID,n.序号";
            cmd.CommandText = sql;
            DataTable data = getData(cmd);
            List<entity.CandidateExportEntity> entities = new List<entity.CandidateExportEntity>();
            // tempEntities maps candidate ID to the entity already built, so later rows of the
            // same candidate update that entity instead of creating another. entities keeps
            // first-seen order, which is ascending ID because of the sort.
            Dictionary<string, entity.CandidateExportEntity> tempEntities = new Dictionary<string, entity.CandidateExportEntity>();
            for (int i = 0; i < data.Rows.Count; i++)
            {
                // Any row after a candidate's first only adds the academician name. Names are
                // separated by a space, and the first name is placed without a leading space.
                if (tempEntities.ContainsKey(data.Rows[i]["候选人ID"].ToString()))
                {
                    entity.CandidateExportEntity tempEnt = tempEntities[data.Rows[i]["候选人ID"].ToString()];
                    if (tempEnt.yuanshi != "")
                    {
                        tempEnt.yuanshi += " " + data.Rows[i]["院士姓名"].ToString();
                    }
                    else
                    {
                        tempEnt.yuanshi = data.Rows[i]["院士姓名"].ToString();
                    }
                }
                else
                {
                    entity.CandidateExportEntity ent = new entity.CandidateExportEntity();
                    ent.id = data.Rows[i]["候选人ID"].ToString();
                    ent.name = data.Rows[i]["姓名"].ToString();
                    ent.sex = data.Rows[i]["性别"].ToString();
                    // The field is built in three cases. With no 学科ID it is just 专业专长. With a 学科
                    // but empty 专业专长 it is the 学科 name. Otherwise it combines both, so 学科 "X" with
                    // 专业专长 "Y" gives "X(Y)".
                    ent.skill = data.Rows[i]["学科ID"] == null || data.Rows[i]["学科ID"].ToString() == "" ? data.Rows[i]["专业专长"].ToString() : (data.Rows[i]["专业专长"].ToString() == "" ? data.Rows[i]["学科"].ToString() : (data.Rows[i]["学科"].ToString() + "(" + data.Rows[i]["专业专长"].ToString() + ")"));
                    ent.xuebu = data.Rows[i]["学部名称"].ToString();
                    ent.dw = data.Rows[i]["全称"].ToString();
                    // The cast requires a real date. A DBNull 出生日期 throws InvalidCastException and
                    // stops the whole export.
                    DateTime birthday = (DateTime)(data.Rows[i]["出生日期"]);
                    ent.birth = ((DateTime)(data.Rows[i]["出生日期"])).ToString("yyyy年MM月dd日");
                    if (data.Rows[i]["民族ID"] != null && data.Rows[i]["民族ID"].ToString() != "")
                    {
                        // The 民族 name comes from a separate query on a new command created from
                        // DBUTils.getCon(), one call per candidate that has a 民族ID. An ID missing
                        // from the dictionary leaves national unset.
                        DataTable dtMinzu = getDicNational(DBUTils.getCon().CreateCommand(), data.Rows[i]["民族ID"].ToString());
                        if (dtMinzu.Rows.Count > 0)
                        {
                            ent.national = dtMinzu.Rows[0]["名称"].ToString();
                        }
                    }
                    int birthday_year = birthday.Year;
                    int birthday_month = birthday.Month;
                    int birthday_day = birthday.Day;

                    DateTime now = DateTime.Now;
                    int now_year = now.Year;
                    int now_month = now.Month;
                    int now_day = now.Day;
                    // Age is the difference in years, reduced by one if this year's birthday has
                    // not arrived yet. A birthday in month 8, day 15 of a year 64 years back,
                    // checked in month 3, gives 64 minus 1, so 63. Checked on month 8, day 15
                    // itself, it gives 64.
                    int age = now_year - birthday_year;
                    if (now_month < birthday_month || (now_month == birthday_month && now_day < birthday_day))
                    {
                        age--;
                    }
                    ent.age = age + "";
                    ent.yuanshi = data.Rows[i]["院士姓名"].ToString();
                    // A DataRow returns DBNull rather than null for an empty cell, and DBNull
                    // converts to "" through ToString, so an empty 推荐单位名称 ends up as "".
                    ent.dept = data.Rows[i]["推荐单位名称"] == null ? "" : data.Rows[i]["推荐单位名称"].ToString();
                    ent.qudao = data.Rows[i]["提名渠道ID"].ToString();
                    tempEntities.Add(ent.id, ent);
                    entities.Add(ent);
                }
            }
            return entities;
        }


        //-------------------------------------------------------

        public static DataTable getLXDW(OleDbCommand cmd)
        {
            string sql = "select *  from 遴选单位信息";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static void insertLXDW(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // The placeholders start with @j (year) and @i (遴选部门ID), and the parameters are added
            // in that same order, j, i, then a to h.
            string sql = "insert into 遴选单位信息 (增选年度,遴选部门ID,联系人,单位名称,固定电话,手机,传真,电子邮箱,通讯地址,邮政编码) values(@j,@i,@a,@b,@c,@d,@e,@f,@g,@h)";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@j", param["j"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.ExecuteNonQuery();

        }

        public static void updateLXDW(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Updates the 遴选单位信息 row whose ID is key i. Year and 遴选部门ID are not part of this
            // update.
            string sql = "update 遴选单位信息 set 联系人=@a,单位名称=@b,固定电话=@c,手机=@d,传真=@e,电子邮箱=@f,通讯地址=@g,邮政编码=@h where ID=@i";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.Parameters.AddWithValue("@g", param["g"]);
            cmd.Parameters.AddWithValue("@h", param["h"]);
            cmd.Parameters.AddWithValue("@i", param["i"]);
            cmd.ExecuteNonQuery();
        }

        public static void updateLXDWDept(OleDbCommand cmd, string deptId)
        {
            // There is no WHERE, so every 遴选单位信息 row gets the new 遴选部门ID. updateLXWYHDept does the
            // same for committees.
            string sql = "update 遴选单位信息 set 遴选部门ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", deptId);
            cmd.ExecuteNonQuery();

        }

        public static void clearLXDW(OleDbCommand cmd)
        {
            string sql = "delete from 遴选单位信息";
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        //------------------------------遴选委员会---------------------------

        public static DataTable getLXWYHBYUUID(OleDbCommand cmd,string uuid)
        {
            string sql = "select *  from 遴选委员会 where 遴选委员会UUID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", uuid);
            return getData(cmd);
        }

        public static DataTable getLXWYH(OleDbCommand cmd)
        {
            // Returns all committees sorted by 序号, the value insertLXWYH and updateLXWYH write
            // from key d and key c.
            string sql = "select *  from 遴选委员会 order by 序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static void insertLXWYH(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // Keys a to f fill UUID, year, 遴选部门ID, 序号, 名称 and 投票人数, in that order.
            string sql = "insert into 遴选委员会 (遴选委员会UUID,增选年度,遴选部门ID,序号,名称,投票人数) values(@a,@b,@c,@d,@e,@f)";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.Parameters.AddWithValue("@e", param["e"]);
            cmd.Parameters.AddWithValue("@f", param["f"]);
            cmd.ExecuteNonQuery();
        }

        public static void updateLXWYH(OleDbCommand cmd, Dictionary<string, string> param)
        {
            string sql = "update 遴选委员会 set 名称=@a,投票人数=@b,序号=@c where ID=@d";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", param["a"]);
            cmd.Parameters.AddWithValue("@b", param["b"]);
            cmd.Parameters.AddWithValue("@c", param["c"]);
            cmd.Parameters.AddWithValue("@d", param["d"]);
            cmd.ExecuteNonQuery();
        }

        public static void updateLXWYHDept(OleDbCommand cmd, string deptId)
        {
            string sql = "update 遴选委员会 set 遴选部门ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", deptId);
            cmd.ExecuteNonQuery();
        }

        public static void deleteLXWYHBYNOTIDS(OleDbCommand cmd, List<string> ids)
        {
            // Keeps only the committees whose numeric IDs are listed and deletes all others. The
            // IDs are joined with commas into the SQL text as given, and an empty list leaves the
            // parentheses empty.
            string sql = "delete from 遴选委员会 where ID not in (" + String.Join(",", ids.ToArray()) + ")";

            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();

        }

        public static void clearLXWYH(OleDbCommand cmd)
        {
            string sql = "delete from 遴选委员会";
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        //-------------遴选委员会成员
        public static DataTable getLXWYHMember(OleDbCommand cmd, string wyhId)
        {
            // The LEFT JOIN keeps members without a 技术职称ID and gives them a DBNull 职称名称.
            string sql = "select a.*,b.名称 as 职称名称  from 遴选委员会成员 a left join 字典职称 b on a.技术职称ID=b.ID where 遴选委员会ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", wyhId);
            return getData(cmd);
        }

        
        public static void insertLXWYHMember(OleDbCommand cmd, Dictionary<string, string> param)
        {
            // When key h, the 技术职称ID, is null or empty, the column is left out and only the
            // free-text 技术职称其他 (key i) is stored. Otherwise both are inserted.
            if (param["h"] == null || param["h"] == "")
            {
                string sql = "insert into 遴选委员会成员 (增选年度,遴选委员会ID,遴选委员会UUID,序号,姓名,工作单位,专业,技术职称其他,遴选委员会职务) values(@a,@b,@c,@d,@e,@f,@g,@i,@j)";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@a", param["a"]);
                cmd.Parameters.AddWithValue("@b", param["b"]);
                cmd.Parameters.AddWithValue("@c", param["c"]);
                cmd.Parameters.AddWithValue("@d", param["d"]);
                cmd.Parameters.AddWithValue("@e", param["e"]);
                cmd.Parameters.AddWithValue("@f", param["f"]);
                cmd.Parameters.AddWithValue("@g", param["g"]);
                cmd.Parameters.AddWithValue("@i", param["i"]);
                cmd.Parameters.AddWithValue("@j", param["j"]);
            }
            else
            {
                string sql = "insert into 遴选委员会成员 (增选年度,遴选委员会ID,遴选委员会UUID,序号,姓名,工作单位,专业,技术职称ID,技术职称其他,遴选委员会职务) values(@a,@b,@c,@d,@e,@f,@g,@h,@i,@j)";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@a", param["a"]);
                cmd.Parameters.AddWithValue("@b", param["b"]);
                cmd.Parameters.AddWithValue("@c", param["c"]);
                cmd.Parameters.AddWithValue("@d", param["d"]);
                cmd.Parameters.AddWithValue("@e", param["e"]);
                cmd.Parameters.AddWithValue("@f", param["f"]);
                cmd.Parameters.AddWithValue("@g", param["g"]);
                cmd.Parameters.AddWithValue("@h", param["h"]);
                cmd.Parameters.AddWithValue("@i", param["i"]);
                cmd.Parameters.AddWithValue("@j", param["j"]);
            }

            cmd.ExecuteNonQuery();
        }

        public static DataTable getLXWYHMemberByUUID(OleDbCommand cmd,string wyhuuId)
        {
            // Returns only the name, unit, title ID, title name and free-text title of the members
            // of one committee UUID. The title ID and name come from the joined 字典职称 row.
            string sql = "select  a.姓名,a.工作单位,b.ID,b.名称,a.技术职称其他 from 遴选委员会成员 a left join 字典职称 b on a.技术职称ID=b.ID where 遴选委员会UUID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", wyhuuId);
            return getData(cmd);
        }

        public static DataTable getLXWYHMemberByUUID(OleDbCommand cmd, List<string> wyhuuIds)
        {
            // The UUIDs are joined with commas into the SQL text without adding quotes, so each
            // entry must already carry its own quotes to be read as text.
            string sql = "select * from 遴选委员会成员 where 遴选委员会UUID in (" + String.Join(",", wyhuuIds.ToArray()) + ")";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static void deleteLXWYHMemberByUUID(OleDbCommand cmd, List<string> wyhuuIds)
        {
            string sql = "delete from 遴选委员会成员 where 遴选委员会UUID in (" + String.Join(",", wyhuuIds.ToArray()) + ")";

            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public static void deleteLXWYHMemberByNOTUUIDS(OleDbCommand cmd, List<string> wyhuuIds)
        {
            // Deletes members whose committee UUID is not in the list. The entries need the same
            // pre-quoted form as in getLXWYHMemberByUUID.
            string sql = "delete from 遴选委员会成员 where 遴选委员会UUID not in (" + String.Join(",", wyhuuIds.ToArray()) + ")";

            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public static void deleteLXWYHMember(OleDbCommand cmd, string wyhId)
        {
            // Deletes by the numeric 遴选委员会ID, while the two methods above match 遴选委员会UUID.
            string sql = "delete from 遴选委员会成员 where 遴选委员会ID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", wyhId);
            cmd.ExecuteNonQuery();
        }

        public static void clearLXWYHMember(OleDbCommand cmd)
        {
            string sql = "delete from 遴选委员会成员";
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        //---------------------------------
        public static DataTable getConstraint(OleDbCommand cmd)
        {
            // MSysRelationships is the Access system table that stores table relationships.
            // Reading it lets callers find the constraint names to pass to deleteConstraint.
            string sql = "select * from MSysRelationships";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static void deleteConstraint(OleDbCommand cmd, string table, string name)
        {
            // Table and constraint names are inserted into the DDL text as given, so they must be
            // valid identifiers for the database.
            string sql = "alter table " + table + " drop constraint " + name;
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public static void deleteData(OleDbCommand cmd, string table, List<string> uuids)
        {
            // Removes every row of the given table whose 候选人UUID is not in uuids. The UUIDs are
            // joined unquoted, so text values must arrive quoted.
            string sql = "delete from " + table + " where 候选人UUID not in (";
            sql += String.Join(",", uuids.ToArray());
            sql += ")";
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public static void dropTable(OleDbCommand cmd, string table)
        {
            // Drops the whole table by name. The table name is written into the statement text.
            string sql = "drop table " + table;
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public static void inInsert(OleDbCommand cmd, string table, List<string> columns, List<object> values)
        {
            // Clears text and parameters first, so this insert works on a reused command. columns
            // and values must have the same count and matching order, because each value binds by
            // position to the placeholder at its index.
            cmd.CommandText = "";
            cmd.Parameters.Clear();

            string sql = "insert into " + table + " (" + String.Join(",", columns.ToArray()) + ") values (";
            for (int i = 0; i < values.Count; i++)
            {
                // Adds @m0, @m1 and so on with a trailing comma, which the Substring below
                // removes. For three values the text ends with "values (@m0,@m1,@m2)". With no
                // values, the character removed is the opening parenthesis.
                sql += "@m" + i + ",";
            }
            sql = sql.Substring(0, sql.Length - 1);
            sql += ")";
            cmd.CommandText = sql;
            for (int i = 0; i < values.Count; i++)
            {
                cmd.Parameters.AddWithValue("@m" + i, values[i]);
            }
            cmd.ExecuteNonQuery();
        }

        public static void del(OleDbCommand cmd, string table, string uuid)
        {
            cmd.Parameters.Clear();
            // Clears parameters itself, so it can be called repeatedly on one command, for example
            // once per child table, to remove a candidate's rows by UUID.
            string sql = "delete from " + table + " where 候选人UUID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", uuid);
            cmd.ExecuteNonQuery();
        }

        public static DataTable get(OleDbCommand cmd, string table, string uuid)
        {
            cmd.Parameters.Clear();
            // Returns the rows of any table that has a 候选人UUID column for one UUID, again clearing
            // parameters first.
            string sql = "select * from " + table + " where 候选人UUID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", uuid);
            return getData(cmd);
        }

        public static void updateCandidateId(OleDbCommand cmd, string table, string uuid, string id)
        {
            // Rewrites 候选人ID on every row of the table with this UUID. For example, rows carrying
            // UUID u with an old ID 12 point to ID 40 after the call with id "40". @b is added
            // first because its placeholder comes first.
            string sql = "update " + table + " set 候选人ID=@b where 候选人UUID=@a";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@b", id);
            cmd.Parameters.AddWithValue("@a", uuid);
            cmd.ExecuteNonQuery();
        }

        public static void deleteWyhBatch(OleDbCommand cmd,List<string>uuids)
        {
            // Deletes committees by UUID. The UUIDs are joined unquoted, as in the other
            // list-based deletes.
            string sql = "delete from 遴选委员会 where 遴选委员会UUID in ("+String.Join(",",uuids.ToArray())+")";
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public static DataTable getCandidateByNumber(OleDbCommand cmd,string number)
        {
            // Matches only 证件号码 among non-deleted candidates, without the document type that
            // getCandidateByTypeAndNumber also uses.
            string sql = "select * from 候选人 where 证件号码=@a and 是否删除='否'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", number);
            return getData(cmd);
        } 

        public static DataTable getCandidateByNumberAll(OleDbCommand cmd, string number,string uuid)
        {
            // Matches on either the document number or the UUID, and includes soft-deleted rows,
            // so one call finds a candidate by whichever identifier is already stored.
            string sql = "select * from 候选人 where 证件号码=@a or 候选人UUID=@b";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", number);
            cmd.Parameters.AddWithValue("@b", uuid);
            return getData(cmd);
        }

        public static DataTable getCandidateByTypeAndNumber(OleDbCommand cmd,string type, string number)
        {
            // No 是否删除 filter, so soft-deleted candidates with the same type and number are
            // returned too.
            string sql = "select * from 候选人 where 证件类型=@a and 证件号码=@b";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", type);
            cmd.Parameters.AddWithValue("@b", number);
            return getData(cmd);
        }

        public static void deleteCandidateNotDeleted(OleDbCommand cmd,string uuid)
        {
            // Soft-deletes only a row that is still active. A row already marked '是' is left as it
            // is.
            string sql = "update 候选人 set 是否删除='是' where 候选人UUID=@a and 是否删除='否'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", uuid);
            cmd.ExecuteNonQuery();
        }

        public static void deleteCandidateDeleted(OleDbCommand cmd, string uuid)
        {
            // Physically removes a row only if it was already soft-deleted. Calling
            // deleteCandidateNotDeleted first and then this one removes an active candidate in two
            // steps.
            string sql = "delete from 候选人 where 候选人UUID=@a and 是否删除='是'";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a", uuid);
            cmd.ExecuteNonQuery();
        }

        public static DataTable getFMData(OleDbCommand cmd,string id)
        {
            cmd.Parameters.Clear();
            // One candidate's cover-page data. The candidate is joined to 字典职称 and 字典学部, then to
            // 候选人提名院士 ordered by 序号, then to 院士 for names, and finally to 字典学科. The result has one
            // row per nominating academician, and candidate fields repeat on each row.
            string sql = "select m.*,n.名称 as 学科 from (select a.姓名,a.提名渠道ID,技术职称ID,a.a.a.名称 as 技术职称,技术职称其他,学科ID,专业专长,a.a.b.名称 as 学部,推荐单位名称,b.姓名 as 院士姓名 from (select * from (select a.*,b.名称 from (select a.* ,b.名称 from  候选人 a left join 字典职称 b on a.技术职称ID=b.ID where a.ID=@a) a left join 字典学部 b on a.拟提名学部ID=b.ID ) a left join 候选人提名院士 b on a.ID=b.候选人ID order by 序号) a left join 院士 b on a.提名院士ID=b.ID) m left join 字典学科 n on m.学科ID=n.ID";
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@a",id);
            return getData(cmd);
        }

        public static DataTable getKXExcelFM(OleDbCommand cmd,List<int> ids)
        {
            cmd.Parameters.Clear();
            // Every getKXExcel method clears parameters and inserts the integer IDs into an IN
            // list. For ids {2, 5} the list becomes "in (2,5)", and an empty list leaves the
            // parentheses empty. This query returns one row per candidate with title, 学科, 学部 and
            // channel, sorted by ID.
            string sql = "select * from (select e.ID,e.姓名,e.技术职称ID,e.名称, e.技术职称其他,e.专业专长,e.推荐单位名称,e.学科,f.名称 as 学部,提名渠道ID from(select c.ID, c.姓名, c.技术职称ID, c.名称, c.技术职称其他, c.专业专长, c.拟提名学部ID, c.推荐单位名称, d.名称 as 学科,提名渠道ID from(select a.ID, 姓名, 技术职称ID, b.名称, 技术职称其他, 专业专长, 拟提名学部ID, 学科ID, 推荐单位名称, 提名渠道ID from 候选人 a left join 字典职称 b on a.技术职称ID= b.ID) c left join 字典学科 d on d.ID = c.学科ID) e left join 字典学部 f on e.拟提名学部ID = f.ID) where ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by ID";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        public static DataTable getKXExcelBaseInfo(OleDbCommand cmd,List<int> ids)
        {
            cmd.Parameters.Clear();
            // Base details per candidate: the 民族, 学科 and 职称 names come from left joins, so a
            // missing dictionary entry gives DBNull instead of dropping the candidate.
            string sql = "select * from (select e.*,f.名称 as 职称 from (select c.*,d.名称 as 学科 from (select a.ID,a.姓名,a.性别,a.出生日期,b.名称 as 民族,工程院提名历史,科学院提名历史,出生地国家ID,出生地省市ID,出生地地区,籍贯国家ID,籍贯省市ID,籍贯地区,党派,证件类型,证件号码,技术职称ID,技术职称其他,学科ID,专业专长,提名渠道ID from 候选人 a left join 字典民族 b on a.民族ID=b.ID) c left join 字典学科 d on c.学科ID=d.ID) e left join 字典职称 f on e.技术职称ID=f.ID) where ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by ID";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelEdu(OleDbCommand cmd, List<int> ids)
        {
            cmd.Parameters.Clear();
            // Education rows for the selected candidates with their 学位 name, sorted by candidate
            // and then 序号, so each candidate's rows are adjacent and in order.
            string sql = "select a.*,b.名称 from 候选人主要学历 a left join 字典学位 b on a.学位ID=b.ID where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID,序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelJingli(OleDbCommand cmd, List<int> ids)
        {
            cmd.Parameters.Clear();
            // Career rows joined to 字典职称 through 职称ID, in the same candidate-then-序号 order as the
            // other list exports.
            string sql = "select a.*,b.名称 from 候选人主要经历 a left join 字典职称 b on a.职称ID=b.ID  where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID,序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelJianzhi(OleDbCommand cmd, List<int> ids)
        {
            cmd.Parameters.Clear();
            string sql = "select * from 候选人主要兼职  where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID,序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelAchievement(OleDbCommand cmd,List<int> ids)
        {
            cmd.Parameters.Clear();
            // One supplementary row per candidate, sorted by candidate ID only, since this table
            // has no 序号.
            string sql = "select * from 候选人补充信息  where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelAward(OleDbCommand cmd,List<int> ids)
        {
            cmd.Parameters.Clear();
            // Award rows for the selected candidates. The candidate-then-序号 sort matches the order
            // getCandidateAwardList gives for a single candidate.
            string sql = "select * from 候选人科技奖项  where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID,序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelInvent(OleDbCommand cmd,List<int> ids)
        {
            cmd.Parameters.Clear();
            string sql = "select * from 候选人发明专利  where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID,序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelEssay(OleDbCommand cmd,List<int> ids)
        {
            cmd.Parameters.Clear();
            string sql = "select * from 候选人论文专著  where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID,序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        
        public static DataTable getKXExcelChengguo(OleDbCommand cmd,List<int> ids)
        {
            cmd.Parameters.Clear();
            // Result rows sorted by 序号 within each candidate, the order
            // getCandidateZhongyaochengguo does not apply.
            string sql = "select * from 候选人主要成果  where 候选人ID in (";
            for (int i = 0; i < ids.Count; i++)
            {
                sql += ids[i];
                if (i != ids.Count - 1)
                {
                    sql += ",";
                }
            }
            sql += ") order by 候选人ID,序号";
            cmd.CommandText = sql;
            return getData(cmd);
        }

        //---------------第二版的文件名-----------------
        public static string TMSZYCJ = "提名书主要成就";
        /// <summary>
        /// These names are public static fields, not readonly, so any code can reassign them at run
        /// time.
        /// </summary>
        public static string TMSYSNEW="提名书-院士(完整版)";
        public static string TMSKXNEW="提名书-科协(完整版)";
        public static string TMSTBNEW="提名书-特别(完整版)";
        public static string TMSBCNEW="提名书-补充(完整版)";
    }
}
