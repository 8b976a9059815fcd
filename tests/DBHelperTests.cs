using System;
using System.Data;
using Xunit;

namespace WebApplication2.Tests
{
    public class DBHelperTests
    {
        static readonly string Key = DateTime.Now.Ticks.ToString();

        static DataTable Table(params string[] columns)
        {
            var dt = new DataTable();
            foreach (string column in columns) dt.Columns.Add(column);
            return dt;
        }

        static DataTable Query(string sql)
        {
            return new DBHelper().GetDataTable(sql);
        }

        [Fact]
        public void Sql_text_returns_its_first_result_and_null_when_it_fails()
        {
            DBHelper db = new DBHelper();
            Assert.Null(db.GetDataTable("select * from no_such_table"));
            Assert.Equal("x", db.GetDataTable("select 'x' as a, 2 as b").Rows[0]["a"]);
            Assert.Null(db.GetDataSet("select * from no_such_table"));
            Assert.Equal(2, Convert.ToInt32(db.GetDataSet("select 'x' as a, 2 as b").Tables[0].Rows[0]["b"]));
        }

        [Fact]
        public void Postal_codes_are_found_by_part_of_their_address()
        {
            Query("insert into TBA_우편번호 values ('06236', '서울 강남구 테헤란로 " + Key + "')");
            DataTable dt = new DBHelper().SelectData_ZipCode("테헤란로 " + Key);
            Assert.Equal("06236", Assert.Single(dt.Select())["우편번호"]);
        }

        [Fact]
        public void Saved_registrations_are_found_by_number_and_a_missing_column_gives_minus_one()
        {
            DataTable dt = Table("bno", "cno", "company", "statuscd", "status", "taxtypecd", "taxtype", "enddt");
            dt.Rows.Add(Key, "110111", "한국상사", "01", "계속사업자", "01", "일반과세자", "");
            DBHelper db = new DBHelper();
            Assert.Equal(1, db.InsertTBA_사업자등록번호(dt));
            dt.Columns.Remove("enddt");
            Assert.Equal(-1, db.InsertTBA_사업자등록번호(dt));
            Assert.Equal("한국상사", Assert.Single(db.SelectData_사업자등록번호(Key).Select())["상호"]);
        }

        [Fact]
        public void Web_search_results_are_saved()
        {
            Assert.Equal(1, new DBHelper().InsertTBA_사업자등록번호_웹검색(Key, "기업", "대표", "주소", "기타"));
            Assert.Equal("대표", Query("select * from TBA_사업자등록번호검색 where 사업자등록번호 = '" + Key + "'").Rows[0]["대표자_검색"]);
        }

        [Fact]
        public void Tax_status_rows_are_saved()
        {
            DataTable dt = Table("bno", "bsttcd", "bstt", "taxtypecd", "taxtype", "enddt", "utccyn", "taxtypechangedt", "invoiceapplydt", "rbftaxtype", "rbftaxtypecd");
            dt.Rows.Add(Key, "01", "계속사업자", "01", "부가가치세 일반과세자", "", "N", "20200101", "", "", "");
            DataTable missing = Table("bno");
            missing.Rows.Add(Key);
            DBHelper db = new DBHelper();
            Assert.Equal(-1, db.InsertTBA_사업자등록번호_nts(missing));
            Assert.Equal(1, db.InsertTBA_사업자등록번호_nts(dt));
            Assert.Equal(1, db.InsertTBA_사업자등록번호_nts(null));
            Assert.Equal("계속사업자", Query("select * from TBA_사업자등록번호nts where 사업자등록번호_국세청 = '" + Key + "'").Rows[0]["사업자상태_국세청"]);
        }

        [Fact]
        public void An_upload_is_registered_with_its_rows_updated_and_deleted()
        {
            long 파일순번 = new DBHelper().InsertTBC_업로드H("sheet.xlsx", "1024", "/uploads/sheet.xlsx");
            Assert.True(파일순번 > 0);
            DataTable dt = Table("파일순번", "Column0", "Column12");
            dt.Columns["파일순번"].DataType = typeof(long);
            dt.Rows.Add(파일순번, "a1", "m1");
            dt.Rows.Add(파일순번, "a2", "m2");
            Assert.Equal(1, new DBHelper().InsertTBC_업로드D(dt));
            DataTable rows = Query("select COL01, COL13 from TBA_업로드D where 파일순번 = " + 파일순번 + " order by COL01");
            Assert.Equal(new object[] { "a2", "m2" }, rows.Rows[1].ItemArray);

            Assert.Equal(1, new DBHelper().UpdateTBA_업로드(파일순번, "홍길동", "비고"));
            Assert.Equal("홍길동", Query("select 작성자 from TBA_업로드H where 파일순번 = " + 파일순번).Rows[0][0]);

            Assert.Equal(1, new DBHelper().DeleteTBA_업로드(파일순번));
            Assert.Empty(Query("select * from TBA_업로드D where 파일순번 = " + 파일순번).Rows);
            Assert.Empty(Query("select * from TBA_업로드H where 파일순번 = " + 파일순번).Rows);
        }

        [Fact]
        public void Upload_rows_with_a_column_number_that_is_not_a_number_are_not_written()
        {
            DBHelper db = new DBHelper();
            long 파일순번 = db.InsertTBC_업로드H("bad.xlsx", "1", "/uploads/bad.xlsx");
            DataTable dt = Table("파일순번", "Column0", "ColumnX");
            dt.Rows.Add(파일순번, "a", "x");
            Assert.Equal(-1, db.InsertTBC_업로드D(dt));
            Assert.Empty(Query("select * from TBA_업로드D where 파일순번 = " + 파일순번).Rows);
            Assert.Equal(1, db.DeleteTBA_업로드(파일순번));
        }
    }
}
