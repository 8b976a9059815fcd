/*
 * Wraps one SQL Server connection, taken from the Database connection string, behind methods that
 * run raw queries, stored-procedure lookups, stored-procedure writes and a bulk copy. Every data
 * method opens the shared connection, does its work and closes it again, so calls on one instance
 * must not overlap. Each data method catches any exception raised in its body, writes the message
 * to the console, closes the connection and returns null or -1 to signal the failure. Lookups hand
 * back filled DataTables; writes return a procedure return value, an output id or a status.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace WebApplication2
{
    public class DBHelper
    {
        /// <summary>
        /// The one connection shared by every method, which is why each of them opens it before its
        /// work and closes it after.
        /// </summary>
        SqlConnection connectionObj;

        /// <summary>
        /// Reads the connection string named Database from the application config; if no such entry
        /// exists the indexer returns null and the constructor throws.
        /// </summary>
        public DBHelper()
        {
            connectionObj = new SqlConnection();
            connectionObj.ConnectionString = ConfigurationManager.ConnectionStrings["Database"].ConnectionString;
        }
        
        /// <summary>
        /// Thin wrappers so that every method opens and closes the one shared connection in the
        /// same way.
        /// </summary>
        private void ConnectionOpen()
        {
            connectionObj.Open();
        }
        
        private void ConnectionClose()
        {
            connectionObj.Close();
        }
        
        /// <summary>
        /// Runs the query text exactly as given, with no parameters, and returns its rows in a
        /// DataTable named Table, or null instead of a table on any error.
        /// </summary>
        public DataTable GetDataTable(string query)
        {
            try
            {
                DataTable oDt = new DataTable("Table");
                ConnectionOpen();
                // The adapter uses the already open connection and leaves it open, so the explicit
                // close that follows is needed.
                SqlDataAdapter oAdapter = new SqlDataAdapter(query,this.connectionObj);
                oAdapter.Fill(oDt);
                ConnectionClose();

                return oDt;
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                // This close is also reached when Open itself failed; SqlConnection.Close on a
                // closed connection does nothing.
                ConnectionClose();
                return null;
            }
        }
        /// <summary>
        /// Same as GetDataTable, but the rows go into a DataTable named New_DataTable, which
        /// becomes the only table of a DataSet named New_DataSet.
        /// </summary>
        public DataSet GetDataSet(string query)
        {
            try
            {
                DataSet ds = new DataSet("New_DataSet");
                DataTable dt = new DataTable("New_DataTable");

                // Both locales follow the calling thread's culture, which governs how the table
                // compares and sorts strings, for example in Select filters and DataView sorting.
                ds.Locale = System.Threading.Thread.CurrentThread.CurrentCulture;
                dt.Locale = System.Threading.Thread.CurrentThread.CurrentCulture;

                ConnectionOpen();
                SqlDataAdapter adp = new SqlDataAdapter(query, this.connectionObj);
                adp.Fill(dt);
                ConnectionClose();

                // The table is added only after Fill succeeds, so a failure never yields a
                // half-built set; the catch returns null instead.
                ds.Tables.Add(dt);

                return ds;
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                ConnectionClose();
                return null;
            }
        }

        public DataTable SelectData_ZipCode(string p검색조건)
        {
            DataTable oDt = new DataTable();
            try
            {
                using(SqlCommand cmd = new SqlCommand("SP_TBA_우편번호_조회", connectionObj))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@IN_TEXT", SqlDbType.NVarChar).Value = p검색조건;

                    // The connection is opened only after the command is built; the finally block
                    // closes it on every path, including when Open itself throws.
                    ConnectionOpen();
                    using (SqlDataAdapter oAdapter = new SqlDataAdapter(cmd))
                    {
                        oAdapter.Fill(oDt);
                    }
                }
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                // Replacing the table with null lets callers tell a failure apart from an empty
                // result.
                oDt = null;
            }
            finally
            {
                ConnectionClose();
            }

            return oDt;
        }

        public DataTable SelectData_사업자등록번호(string p사업자등록번호)
        {
            DataTable oDt = new DataTable();
            try
            {
                using (SqlCommand cmd = new SqlCommand("SP_TBA_사업자등록번호_조회", connectionObj))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@IN_사업자등록번호", SqlDbType.NVarChar).Value = p사업자등록번호;

                    ConnectionOpen();
                    using (SqlDataAdapter oAdapter = new SqlDataAdapter(cmd))
                    {
                        oAdapter.Fill(oDt);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                oDt = null;
            }
            finally
            {
                ConnectionClose();
            }

            return oDt;
        }
        
        /// <summary>
        /// Lists the notices of a company code; an empty code lists every notice. Returns null on error.
        /// </summary>
        public DataTable SelectData_공지사항(string p회사코드)
        {
            // The table is named 공지사항 for the caller. The code is passed through unchanged, so the
            // handling of an empty code belongs to SP_TBA_공지사항_조회.
            DataTable oDt = new DataTable("공지사항");
            try
            {
                using (SqlCommand cmd = new SqlCommand("SP_TBA_공지사항_조회", connectionObj))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@IN_회사코드", SqlDbType.NVarChar).Value = p회사코드;
                    ConnectionOpen();
                    using (SqlDataAdapter oAdapter = new SqlDataAdapter(cmd))
                    {
                        oAdapter.Fill(oDt);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                oDt = null;
            }
            finally
            {
                ConnectionClose();
            }
            return oDt;
        }
        /// <summary>
        /// Lists the certificates on a drive; an empty drive lists every certificate. Returns null on error.
        /// </summary>
        public DataTable SelectData_Certificates(string pcerts_drive)
        {
            // As in SelectData_공지사항, the drive string goes to SP_TBA_인증서_조회 unchanged, and the
            // result table is named Certificates.
            DataTable oDt = new DataTable("Certificates");
            try
            {
                using (SqlCommand cmd = new SqlCommand("SP_TBA_인증서_조회", connectionObj))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@IN_certs_drive", SqlDbType.NVarChar).Value = pcerts_drive;
                    ConnectionOpen();
                    using (SqlDataAdapter oAdapter = new SqlDataAdapter(cmd))
                    {
                        oAdapter.Fill(oDt);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                oDt = null;
            }
            finally
            {
                ConnectionClose();
            }
            return oDt;
        }

        /// <summary>
        /// Bulk-copies dt into TBA_업로드D and returns 1, or -1 after any failure, including a null
        /// dt, which throws in the column loop. Because the mapping list is not empty, only 파일순번
        /// and the ColumnN columns are copied; any other column in dt is ignored.
        /// </summary>
        public int InsertTBC_업로드D(DataTable dt)
        {
            try
            {
                ConnectionOpen();

                // The bulk copy works on the open shared connection, which is closed after the
                // using block, or in the catch.
                using (SqlBulkCopy objbulk = new SqlBulkCopy(connectionObj))
                {
                    objbulk.DestinationTableName = "TBA_업로드D";
                    objbulk.ColumnMappings.Add("파일순번", "파일순번");
                    for(int i=0;i<dt.Columns.Count;i++)
                    {
                        // Contains is case-sensitive, so a column named column1 is not mapped.
                        if(dt.Columns[i].ColumnName.Contains("Column"))
                        {
                            string fnum = dt.Columns[i].ColumnName.Replace("Column","");
                            // Shifts the number by one and pads it to two digits: Column0 maps to
                            // COL01, Column9 to COL10, and Column12 to COL13. From Column99 on the
                            // name has three digits, such as COL100. A remainder that is not a
                            // number, or that exceeds Int16's 32767, makes Convert.ToInt16 throw,
                            // and the method returns -1.
                            objbulk.ColumnMappings.Add("Column" + fnum, "COL"+(Convert.ToInt16(fnum)+1).ToString().PadLeft(2,'0'));
                        }
                    }
                    // WriteToServer throws if dt lacks a 파일순번 column or a mapped destination
                    // column does not exist in the table.
                    objbulk.WriteToServer(dt);
                }

                ConnectionClose();

            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                ConnectionClose();
                return -1;
            }

            return 1;
        }

        public long InsertTBC_업로드H(string 파일명, string 파일크기, string 파일경로)
        {
            int nReturn = 0;
            // Starts at -1 and is only overwritten after ExecuteNonQuery succeeds, so -1 is the
            // failure value seen by the caller.
            long 파일순번 = -1;

            try
            {
                SqlCommand cmd = new SqlCommand("SP_TBC_업로드H_등록", connectionObj);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@IN_파일명", SqlDbType.NVarChar).Value = 파일명;
                cmd.Parameters.Add("@IN_파일크기", SqlDbType.NVarChar).Value = 파일크기;
                cmd.Parameters.Add("@IN_파일경로", SqlDbType.NVarChar).Value = 파일경로;
                // @OUT_파일순번 is an output parameter and @nReturn receives the procedure's RETURN
                // value; both hold values only after the command runs.
                cmd.Parameters.Add("@OUT_파일순번", SqlDbType.BigInt).Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@nReturn", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                ConnectionOpen();

                cmd.ExecuteNonQuery();
                // If the procedure leaves the output as NULL, Convert.ToInt64 throws on DBNull, so
                // the method returns -1.
                파일순번 = Convert.ToInt64(cmd.Parameters["@OUT_파일순번"].Value);
                nReturn = Convert.ToInt32(cmd.Parameters["@nReturn"].Value);
                ConnectionClose();

            }
            catch(Exception e)
            {
                System.Console.WriteLine(e.Message);
                ConnectionClose();
                nReturn = -1;
            }

            return 파일순번;
        }

        /// <summary>
        /// Calls SP_TBA_업로드_삭제 with 파일순번 and returns the procedure's return value, or -1 when
        /// anything throws. A procedure that itself returns -1 looks the same to the caller.
        /// </summary>
        public int DeleteTBA_업로드(long 파일순번)
        {
            int nReturn = 0;

            try
            {
                SqlCommand cmd = new SqlCommand("SP_TBA_업로드_삭제", connectionObj);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@IN_파일순번", SqlDbType.BigInt).Value = 파일순번;
                cmd.Parameters.Add("@nReturn", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                ConnectionOpen();

                cmd.ExecuteNonQuery();
                nReturn = Convert.ToInt32(cmd.Parameters["@nReturn"].Value);
                ConnectionClose();

            }
            catch(Exception e)
            {
                System.Console.WriteLine(e.Message);
                ConnectionClose();
                nReturn = -1;
            }

            return nReturn;
        }

        /// <summary>
        /// Calls SP_TBA_업로드_수정 with 파일순번, 작성자 and 비고, and returns the procedure's return value, or
        /// -1 after an exception, just as DeleteTBA_업로드 does.
        /// </summary>
        public int UpdateTBA_업로드(long 파일순번, string 작성자, string 비고)
        {
            int nReturn = 0;

            try
            {
                SqlCommand cmd = new SqlCommand("SP_TBA_업로드_수정", connectionObj);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@IN_파일순번", SqlDbType.BigInt).Value = 파일순번;
                cmd.Parameters.Add("@IN_작성자", SqlDbType.NVarChar).Value = 작성자;
                cmd.Parameters.Add("@IN_비고", SqlDbType.NVarChar).Value = 비고;
                cmd.Parameters.Add("@nReturn", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                ConnectionOpen();

                cmd.ExecuteNonQuery();
                nReturn = Convert.ToInt32(cmd.Parameters["@nReturn"].Value);
                ConnectionClose();

            }
            catch(Exception e)
            {
                System.Console.WriteLine(e.Message);
                ConnectionClose();
                nReturn = -1;
            }

            return nReturn;
        }

        /// <summary>
        /// Calls SP_TBA_사업자등록번호_등록 once for each row of dt, reading the columns bno, cno, company,
        /// statuscd, status, taxtypecd, taxtype and enddt. A row missing any of these columns
        /// throws and ends the loop. Returns 1 when dt is null or every row has run, and -1 after
        /// the first exception.
        /// </summary>
        public long InsertTBA_사업자등록번호(DataTable dt)
        {
            int nReturn = 1;

            try
            {
                SqlCommand cmd = new SqlCommand("SP_TBA_사업자등록번호_등록", connectionObj);
                cmd.CommandType = CommandType.StoredProcedure;

                if(dt != null)
                {
                    // The connection is opened once for the whole loop rather than per row, and
                    // closed after the last row.
                    ConnectionOpen();
                    for (int i = 0; i<dt.Rows.Count;i++)
                    {
                        var p사업자등록번호 = dt.Rows[i]["bno"];
                        var p법인번호 = dt.Rows[i]["cno"];
                        var p상호 = dt.Rows[i]["company"];
                        var p상태코드 = dt.Rows[i]["statuscd"];
                        var p상태 = dt.Rows[i]["status"];
                        var p과세유형코드 = dt.Rows[i]["taxtypecd"];
                        var p과세유형 = dt.Rows[i]["taxtype"];
                        var p폐업일자 = dt.Rows[i]["enddt"];

                        // Values are passed as they sit in the row, so a DBNull cell reaches the
                        // procedure as SQL NULL.
                        cmd.Parameters.Add("@IN_사업자등록번호", SqlDbType.NVarChar).Value = p사업자등록번호;
                        cmd.Parameters.Add("@IN_법인번호", SqlDbType.NVarChar).Value = p법인번호;
                        cmd.Parameters.Add("@IN_상호", SqlDbType.NVarChar).Value = p상호;
                        cmd.Parameters.Add("@IN_상태코드", SqlDbType.NVarChar).Value = p상태코드;
                        cmd.Parameters.Add("@IN_상태", SqlDbType.NVarChar).Value = p상태;
                        cmd.Parameters.Add("@IN_과세유형코드", SqlDbType.NVarChar).Value = p과세유형코드;
                        cmd.Parameters.Add("@IN_과세유형", SqlDbType.NVarChar).Value = p과세유형;
                        cmd.Parameters.Add("@IN_폐업일자", SqlDbType.NVarChar).Value = p폐업일자;
                        // @nReturn is added again for each row because the Clear below removes it
                        // as well.
                        cmd.Parameters.Add("@nReturn", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        cmd.ExecuteNonQuery();
                        int nRtn = Convert.ToInt32(cmd.Parameters["@nReturn"].Value);
                        // Clearing after each execution lets the next row add the same parameter
                        // names to an empty collection; without it, the second row would send each
                        // name twice.
                        cmd.Parameters.Clear();

                        if(nRtn.ToString().Length == 1) nReturn = 1;
                    }

                    ConnectionClose();
                }

            }
            catch(Exception e)
            {
                System.Console.WriteLine(e.Message);
                ConnectionClose();
                // Rows executed before the failing one are not undone here, since no transaction
                // is used.
                nReturn = -1;
            }

            return nReturn;
        }

        /// <summary>
        /// Passes one 사업자등록번호 and its four search strings to SP_TBA_사업자등록번호검색_저장. Returns the
        /// procedure's return value, or -1 after any exception; the initial 1 is always overwritten
        /// on success.
        /// </summary>
        public long InsertTBA_사업자등록번호_웹검색(string p사업자등록번호, string p기업명검색, string p대표자검색, string p주소검색, string p기타검색)
        {
            int nReturn = 1;

            try
            {
                SqlCommand cmd = new SqlCommand("SP_TBA_사업자등록번호검색_저장", connectionObj);
                cmd.CommandType = CommandType.StoredProcedure;

                // Here the connection is opened before the parameters are added; the order does
                // not matter, since nothing runs until ExecuteNonQuery.
                ConnectionOpen();
                cmd.Parameters.Add("@IN_사업자등록번호", SqlDbType.NVarChar).Value = p사업자등록번호;
                cmd.Parameters.Add("@IN_기업명_검색", SqlDbType.NVarChar).Value = p기업명검색;
                cmd.Parameters.Add("@IN_대표자_검색", SqlDbType.NVarChar).Value = p대표자검색;
                cmd.Parameters.Add("@IN_주소_검색", SqlDbType.NVarChar).Value = p주소검색;
                cmd.Parameters.Add("@IN_기타_검색", SqlDbType.NVarChar).Value = p기타검색;
                cmd.Parameters.Add("@nReturn", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();
                nReturn = Convert.ToInt32(cmd.Parameters["@nReturn"].Value);

                ConnectionClose();
            }
            catch(Exception e)
            {
                System.Console.WriteLine(e.Message);
                ConnectionClose();
                nReturn = -1;
            }

            return nReturn;
        }

        /// <summary>
        /// Works like InsertTBA_사업자등록번호 but calls SP_TBA_사업자등록번호nts_등록 with eleven columns per row:
        /// bno, bsttcd, bstt, taxtypecd, taxtype, enddt, utccyn, taxtypechangedt, invoiceapplydt,
        /// rbftaxtype and rbftaxtypecd.
        /// </summary>
        public long InsertTBA_사업자등록번호_nts(DataTable dt)
        {
            int nReturn = 1;

            try
            {
                SqlCommand cmd = new SqlCommand("SP_TBA_사업자등록번호nts_등록", connectionObj);
                cmd.CommandType = CommandType.StoredProcedure;

                // A null dt returns 1 without opening the connection.
                if (dt != null)
                {
                    ConnectionOpen();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        var p사업자등록번호_국세청 = dt.Rows[i]["bno"];
                        var p사업자상태코드_국세청 = dt.Rows[i]["bsttcd"];
                        var p사업자상태_국세청 = dt.Rows[i]["bstt"];
                        var p과세유형코드_국세청 = dt.Rows[i]["taxtypecd"];
                        var p과세유형_국세청 = dt.Rows[i]["taxtype"];
                        var p폐업일자_국세청 = dt.Rows[i]["enddt"];
                        var p단위과세전환폐업여부_국세청 = dt.Rows[i]["utccyn"];
                        var p최근과세유형전환일자_국세청 = dt.Rows[i]["taxtypechangedt"];
                        var p세금계산서적용일자_국세청 = dt.Rows[i]["invoiceapplydt"];
                        var p직전과세유형메세지_국세청 = dt.Rows[i]["rbftaxtype"];
                        var p직전과세유형메세지코드_국세청 = dt.Rows[i]["rbftaxtypecd"];

                        cmd.Parameters.Add("@IN_사업자등록번호_국세청", SqlDbType.NVarChar).Value = p사업자등록번호_국세청;
                        cmd.Parameters.Add("@IN_사업자상태코드_국세청", SqlDbType.NVarChar).Value = p사업자상태코드_국세청;
                        cmd.Parameters.Add("@IN_사업자상태_국세청", SqlDbType.NVarChar).Value = p사업자상태_국세청;
                        cmd.Parameters.Add("@IN_과세유형코드_국세청", SqlDbType.NVarChar).Value = p과세유형코드_국세청;
                        cmd.Parameters.Add("@IN_과세유형_국세청", SqlDbType.NVarChar).Value = p과세유형_국세청;
                        cmd.Parameters.Add("@IN_폐업일자_국세청", SqlDbType.NVarChar).Value = p폐업일자_국세청;
                        cmd.Parameters.Add("@IN_단위과세전환폐업여부_국세청", SqlDbType.NVarChar).Value = p단위과세전환폐업여부_국세청;
                        cmd.Parameters.Add("@IN_최근과세유형전환일자_국세청", SqlDbType.NVarChar).Value = p최근과세유형전환일자_국세청;
                        cmd.Parameters.Add("@IN_세금계산서적용일자_국세청", SqlDbType.NVarChar).Value = p세금계산서적용일자_국세청;
                        cmd.Parameters.Add("@IN_직전과세유형메세지_국세청", SqlDbType.NVarChar).Value = p직전과세유형메세지_국세청;
                        cmd.Parameters.Add("@IN_직전과세유형메세지코드_국세청", SqlDbType.NVarChar).Value = p직전과세유형메세지코드_국세청;
                        cmd.Parameters.Add("@nReturn", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        cmd.ExecuteNonQuery();
                        int nRtn = Convert.ToInt32(cmd.Parameters["@nReturn"].Value);
                        // As in InsertTBA_사업자등록번호, the parameters must be cleared before the next
                        // row adds them again.
                        cmd.Parameters.Clear();

                        if (nRtn.ToString().Length == 1) nReturn = 1;
                    }

                    ConnectionClose();
                }

            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                ConnectionClose();
                // The -1 replaces the status; the ConnectionClose above also closes the connection
                // that the loop left open.
                nReturn = -1;
            }

            return nReturn;
        }
    }
}
