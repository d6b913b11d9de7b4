// Stand-in for JDBC result sets: the update methods of the read-only rows.
namespace java.sql
{
    internal sealed partial class RowsResultSet
    {
        /// <summary>
        /// Only the closed check runs, so cancelRowUpdates and moveToCurrentRow do nothing on this
        /// read-only set; the JDBC ResultSet contract has both throw SQLException when the
        /// concurrency is CONCUR_READ_ONLY.
        /// </summary>
        public void cancelRowUpdates() { Check(); }
        public void deleteRow() => throw ReadOnly();
        public void insertRow() => throw ReadOnly();
        public void moveToCurrentRow() { Check(); }
        public void moveToInsertRow() => throw ReadOnly();
        /// <summary>
        /// Nothing is fetched again: the row keeps the values first read into memory, whereas JDBC
        /// refreshRow replaces the current row with its latest values from the database.
        /// </summary>
        public void refreshRow() { Check(); }
        public void updateArray(int columnIndex, java.sql.Array x) => throw ReadOnly();
        public void updateArray(string columnName, java.sql.Array x) => throw ReadOnly();
        public void updateAsciiStream(int columnIndex, java.io.InputStream x) => throw ReadOnly();
        public void updateAsciiStream(int columnIndex, java.io.InputStream x, int length) => throw ReadOnly();
        public void updateAsciiStream(int columnIndex, java.io.InputStream x, long length) => throw ReadOnly();
        public void updateAsciiStream(string columnLabel, java.io.InputStream x) => throw ReadOnly();
        public void updateAsciiStream(string columnLabel, java.io.InputStream x, long length) => throw ReadOnly();
        public void updateAsciiStream(string columnName, java.io.InputStream x, int length) => throw ReadOnly();
        public void updateBigDecimal(int columnIndex, java.math.BigDecimal x) => throw ReadOnly();
        public void updateBigDecimal(string columnName, java.math.BigDecimal x) => throw ReadOnly();
        public void updateBinaryStream(int columnIndex, java.io.InputStream x) => throw ReadOnly();
        public void updateBinaryStream(int columnIndex, java.io.InputStream x, int length) => throw ReadOnly();
        public void updateBinaryStream(int columnIndex, java.io.InputStream x, long length) => throw ReadOnly();
        public void updateBinaryStream(string columnLabel, java.io.InputStream x) => throw ReadOnly();
        public void updateBinaryStream(string columnLabel, java.io.InputStream x, long length) => throw ReadOnly();
        public void updateBinaryStream(string columnName, java.io.InputStream x, int length) => throw ReadOnly();
        public void updateBlob(int columnIndex, java.io.InputStream inputStream) => throw ReadOnly();
        public void updateBlob(int columnIndex, java.io.InputStream inputStream, long length) => throw ReadOnly();
        public void updateBlob(int columnIndex, java.sql.Blob x) => throw ReadOnly();
        public void updateBlob(string columnLabel, java.io.InputStream inputStream) => throw ReadOnly();
        public void updateBlob(string columnLabel, java.io.InputStream inputStream, long length) => throw ReadOnly();
        public void updateBlob(string columnName, java.sql.Blob x) => throw ReadOnly();
        public void updateBoolean(int columnIndex, bool x) => throw ReadOnly();
        public void updateBoolean(string columnName, bool x) => throw ReadOnly();
        public void updateByte(int columnIndex, byte x) => throw ReadOnly();
        public void updateByte(string columnName, byte x) => throw ReadOnly();
        public void updateBytes(int columnIndex, byte[] x) => throw ReadOnly();
        public void updateBytes(string columnName, byte[] x) => throw ReadOnly();
        public void updateCharacterStream(int columnIndex, java.io.Reader x) => throw ReadOnly();
        public void updateCharacterStream(int columnIndex, java.io.Reader x, int length) => throw ReadOnly();
        public void updateCharacterStream(int columnIndex, java.io.Reader x, long length) => throw ReadOnly();
        public void updateCharacterStream(string columnLabel, java.io.Reader reader) => throw ReadOnly();
        public void updateCharacterStream(string columnLabel, java.io.Reader reader, long length) => throw ReadOnly();
        public void updateCharacterStream(string columnName, java.io.Reader reader, int length) => throw ReadOnly();
        public void updateClob(int columnIndex, java.io.Reader reader) => throw ReadOnly();
        public void updateClob(int columnIndex, java.io.Reader reader, long length) => throw ReadOnly();
        public void updateClob(int columnIndex, java.sql.Clob x) => throw ReadOnly();
        public void updateClob(string columnLabel, java.io.Reader reader) => throw ReadOnly();
        public void updateClob(string columnLabel, java.io.Reader reader, long length) => throw ReadOnly();
        public void updateClob(string columnName, java.sql.Clob x) => throw ReadOnly();
        public void updateDate(int columnIndex, java.sql.Date x) => throw ReadOnly();
        public void updateDate(string columnName, java.sql.Date x) => throw ReadOnly();
        public void updateDouble(int columnIndex, double x) => throw ReadOnly();
        public void updateDouble(string columnName, double x) => throw ReadOnly();
        public void updateFloat(int columnIndex, float x) => throw ReadOnly();
        public void updateFloat(string columnName, float x) => throw ReadOnly();
        public void updateInt(int columnIndex, int x) => throw ReadOnly();
        public void updateInt(string columnName, int x) => throw ReadOnly();
        public void updateLong(int columnIndex, long x) => throw ReadOnly();
        public void updateLong(string columnName, long x) => throw ReadOnly();
        public void updateNCharacterStream(int columnIndex, java.io.Reader x) => throw ReadOnly();
        public void updateNCharacterStream(int columnIndex, java.io.Reader x, long length) => throw ReadOnly();
        public void updateNCharacterStream(string columnLabel, java.io.Reader reader) => throw ReadOnly();
        public void updateNCharacterStream(string columnLabel, java.io.Reader reader, long length) => throw ReadOnly();
        public void updateNClob(int columnIndex, java.io.Reader reader) => throw ReadOnly();
        public void updateNClob(int columnIndex, java.io.Reader reader, long length) => throw ReadOnly();
        public void updateNClob(int columnIndex, java.sql.NClob nClob) => throw ReadOnly();
        public void updateNClob(string columnLabel, java.io.Reader reader) => throw ReadOnly();
        public void updateNClob(string columnLabel, java.io.Reader reader, long length) => throw ReadOnly();
        public void updateNClob(string columnLabel, java.sql.NClob nClob) => throw ReadOnly();
        public void updateNString(int columnIndex, string nString) => throw ReadOnly();
        public void updateNString(string columnLabel, string nString) => throw ReadOnly();
        public void updateNull(int columnIndex) => throw ReadOnly();
        public void updateNull(string columnName) => throw ReadOnly();
        public void updateObject(int b, object c, java.sql.SQLType d) => throw ReadOnly();
        public void updateObject(int b, object c, java.sql.SQLType d, int e) => throw ReadOnly();
        public void updateObject(int columnIndex, object x) => throw ReadOnly();
        public void updateObject(int columnIndex, object x, int scale) => throw ReadOnly();
        public void updateObject(string b, object c, java.sql.SQLType d) => throw ReadOnly();
        public void updateObject(string b, object c, java.sql.SQLType d, int e) => throw ReadOnly();
        public void updateObject(string columnName, object x) => throw ReadOnly();
        public void updateObject(string columnName, object x, int scale) => throw ReadOnly();
        public void updateRef(int columnIndex, java.sql.Ref x) => throw ReadOnly();
        public void updateRef(string columnName, java.sql.Ref x) => throw ReadOnly();
        public void updateRow() => throw ReadOnly();
        public void updateRowId(int columnIndex, java.sql.RowId x) => throw ReadOnly();
        public void updateRowId(string columnLabel, java.sql.RowId x) => throw ReadOnly();
        public void updateSQLXML(int columnIndex, java.sql.SQLXML xmlObject) => throw ReadOnly();
        public void updateSQLXML(string columnLabel, java.sql.SQLXML xmlObject) => throw ReadOnly();
        public void updateShort(int columnIndex, short x) => throw ReadOnly();
        public void updateShort(string columnName, short x) => throw ReadOnly();
        public void updateString(int columnIndex, string x) => throw ReadOnly();
        public void updateString(string columnName, string x) => throw ReadOnly();
        public void updateTime(int columnIndex, java.sql.Time x) => throw ReadOnly();
        public void updateTime(string columnName, java.sql.Time x) => throw ReadOnly();
        public void updateTimestamp(int columnIndex, java.sql.Timestamp x) => throw ReadOnly();
        public void updateTimestamp(string columnName, java.sql.Timestamp x) => throw ReadOnly();
    }
}
