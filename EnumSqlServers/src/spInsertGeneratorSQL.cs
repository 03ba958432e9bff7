/*
 * Keeps the text of the InsertGenerator procedure as a C# constant.
 */
namespace EnumSqlServers
{
	/// <summary>
	/// The stored procedure InsertGenerator that frmSqlServer creates for the time of a script: given
	/// a table name, it returns one row per table row holding the INSERT statement for it.
	/// </summary>
	internal class spInsertGeneratorSQL
	{
		/// <summary>
		/// The procedure walks the table's columns in ordinal order, one per loop pass, matched on
		/// table name alone. For each column it builds an expression that renders the value as a
		/// literal: text with N and doubled quotes, dates in style 126, binary as hex, float and
		/// money in style 2, and NULL as NULL. For a row (1, O'Neil) of T(Id int, Name nvarchar),
		/// the row returned is INSERT INTO [T] ([Id], [Name]) VALUES (1, N'O''Neil').
		/// </summary>
		internal const string sInsertGeneratorSQL = @"CREATE PROCEDURE InsertGenerator
	@tableName nvarchar(128)
AS
-- One row per row of the table, each an INSERT statement that puts the row back.
SET NOCOUNT ON
DECLARE @columns nvarchar(max), @values nvarchar(max), @col nvarchar(128), @type nvarchar(128), @pos int, @sql nvarchar(max)
SELECT @columns = N'', @values = N'', @pos = 0
WHILE 1 = 1
BEGIN
	SELECT TOP 1 @pos = ORDINAL_POSITION, @col = COLUMN_NAME, @type = DATA_TYPE
		FROM INFORMATION_SCHEMA.COLUMNS
		WHERE TABLE_NAME = @tableName AND ORDINAL_POSITION > @pos
		ORDER BY ORDINAL_POSITION
	IF @@ROWCOUNT = 0 BREAK
	IF @columns <> N''
		SELECT @columns = @columns + N', ', @values = @values + N' + N'', '' + '
	SET @columns = @columns + QUOTENAME(@col)
	SET @values = @values + CASE
		WHEN @type IN ('char', 'varchar', 'nchar', 'nvarchar', 'text', 'ntext', 'uniqueidentifier')
			THEN N'ISNULL(N''N'''''' + REPLACE(CAST(' + QUOTENAME(@col) + N' AS nvarchar(max)), N'''''''', N'''''''''''') + N'''''''', N''NULL'')'
		WHEN @type IN ('datetime', 'smalldatetime', 'date', 'datetime2', 'time')
			THEN N'ISNULL(N'''''''' + CONVERT(nvarchar(30), ' + QUOTENAME(@col) + N', 126) + N'''''''', N''NULL'')'
		WHEN @type IN ('binary', 'varbinary', 'image')
			THEN N'ISNULL(CONVERT(nvarchar(max), CAST(' + QUOTENAME(@col) + N' AS varbinary(max)), 1), N''NULL'')'
		WHEN @type IN ('float', 'real', 'money', 'smallmoney')
			THEN N'ISNULL(CONVERT(nvarchar(60), ' + QUOTENAME(@col) + N', 2), N''NULL'')'
		ELSE N'ISNULL(CAST(' + QUOTENAME(@col) + N' AS nvarchar(60)), N''NULL'')' END
END
SET @sql = N'SELECT N''INSERT INTO ' + REPLACE(QUOTENAME(@tableName), N'''', N'''''') + N' (' + REPLACE(@columns, N'''', N'''''') + N') VALUES ('' + ' + @values + N' + N'')'' FROM ' + QUOTENAME(@tableName)
EXEC sp_executesql @sql
";
	}
}
