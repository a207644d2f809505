// Stand-in for System.Data.OleDb and the Jet engine, which Mono and this machine lack: db.mdb is an
// SQLite file, and these classes hand the work on to Mono.Data.Sqlite. Only the members that MyDBApp
// calls are here. They are compiled into the program, where they take the place of the framework's own
// (warning CS0436). See README.
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal readonly SqliteConnection Inner;

		// Opens the file that Data Source names; like Jet, a missing file is an error, not a new database.
		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			Inner = new SqliteConnection("Data Source=" + builder["Data Source"] + ";FailIfMissing=True");
		}

		public void Open() { Inner.Open(); }

		public void Close() { Inner.Close(); }

		public void Dispose() { Inner.Dispose(); }
	}

	public class OleDbCommand : IDisposable
	{
		internal readonly SqliteCommand Inner = new SqliteCommand();
		private OleDbConnection connection;

		public OleDbCommand()
		{
			Parameters = new OleDbParameterCollection(Inner.Parameters);
		}

		public string CommandText
		{
			get { return Inner.CommandText; }
			set { Inner.CommandText = value; }
		}

		public CommandType CommandType
		{
			get { return Inner.CommandType; }
			set { Inner.CommandType = value; }
		}

		public OleDbConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				Inner.Connection = value.Inner;
			}
		}

		public OleDbParameterCollection Parameters { get; private set; }

		public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }

		public void Dispose() { Inner.Dispose(); }
	}

	public class OleDbParameterCollection
	{
		private readonly SqliteParameterCollection inner;

		internal OleDbParameterCollection(SqliteParameterCollection inner)
		{
			this.inner = inner;
		}

		// Parameters bind by position, as the "?" placeholders do. Jet reads a date written as text into a
		// date field, where SQLite would keep the text, so text in the form Convert.ToString gives a DateTime
		// is sent as that date.
		public void AddWithValue(string parameterName, object value)
		{
			DateTime date;
			if (value is string && DateTime.TryParseExact((string)value, "G", CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
			{
				value = date;
			}
			inner.Add(new SqliteParameter { Value = value });
		}
	}

	public class OleDbDataAdapter
	{
		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			SelectCommand = new OleDbCommand();
			SelectCommand.CommandText = selectCommandText;
			SelectCommand.Connection = selectConnection;
		}

		public OleDbCommand SelectCommand { get; private set; }

		// As adapters do, opens and closes a closed connection itself and leaves an open one open.
		public int Fill(DataSet dataSet)
		{
			return new SqliteDataAdapter(SelectCommand.Inner).Fill(dataSet);
		}
	}
}
