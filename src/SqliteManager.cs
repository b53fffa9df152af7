/*
 * Keeps a list of names in the single-column table storedImage in MyWork.db under
 * persistentDataPath. Each call opens its own connection, creates the table if it is absent, runs
 * one command and disposes the connection, so nothing is held between calls. Values are bound as
 * the @value parameter, while table and column names are joined into the SQL text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

/// <summary>
/// Keeps the file names of the saved drawings in the table storedImage of an SQLite file under
/// persistentDataPath.
/// </summary>
public class SqliteManager
{
	/// <summary>
	/// The stored names, in the order stored.
	/// </summary>
	public List<string> GetSqliteString()
	{
		List<string> names = new List<string>();
		using (SqliteConnection connection = Open())
		using (SqliteDataReader reader = Command(connection, "SELECT Name FROM storedImage ORDER BY rowid", null).ExecuteReader())
		{
			while (reader.Read())
			{
				names.Add(reader.GetString(0));
			}
		}
		return names;
	}

	public void InsertRow(string table, string column, string value)
	{
		Run("INSERT INTO " + table + " (" + column + ") VALUES (@value)", value);
	}

	public void DeleteRow(string table, string column, string value)
	{
		// Every row whose column equals the value is removed, so duplicate names all go at once.
		Run("DELETE FROM " + table + " WHERE " + column + " = @value", value);
	}

	void Run(string sql, string value)
	{
		using (SqliteConnection connection = Open())
		{
			Command(connection, sql, value).ExecuteNonQuery();
		}
	}

	SqliteConnection Open()
	{
		SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Application.persistentDataPath, "MyWork.db"));
		connection.Open();
		Command(connection, "CREATE TABLE IF NOT EXISTS storedImage (Name TEXT)", null).ExecuteNonQuery();
		return connection;
	}

	static SqliteCommand Command(SqliteConnection connection, string sql, string value)
	{
		SqliteCommand command = connection.CreateCommand();
		command.CommandText = sql;
		// A null value adds no parameter; the fixed SELECT and CREATE statements pass null.
		if (value != null)
		{
			command.Parameters.AddWithValue("@value", value);
		}
		return command;
	}
}
