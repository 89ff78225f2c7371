using System;
using System.Collections;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace SQLiter
{
	/// <summary>
	/// The game's SQLite store, a file under Application.persistentDataPath. The connection follows
	/// a change of persistentDataPath on the next call. Two tables:
	/// KeyValue (row key, level, scene, text) for puzzle states and Inventory (item, level, uses
	/// left) for the item bar, kept in the order the items were got.
	/// </summary>
	public class SQLiteTT
	{
		public const string DB_FILE = "game.db";

		static private SQLiteTT instance;
		static public SQLiteTT Instance
		{
			get
			{
				if (instance == null)
					instance = new SQLiteTT();
				return instance;
			}
		}

		SqliteConnection connection;
		string connectionPath;

		/// <summary>
		/// The database of the current data folder, opened (with its folder and tables made when
		/// they are missing) on first use and again whenever the data folder changes.
		/// </summary>
		SqliteConnection Open()
		{
			string dir = Application.persistentDataPath;
			string path = Path.Combine(dir, DB_FILE);
			if (connection != null && connectionPath == path && File.Exists(path))
			{
				return connection;
			}
			if (connection != null)
			{
				connection.Dispose();
			}
			Directory.CreateDirectory(dir);
			connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
			connectionPath = path;
			connection.Open();
			Execute(connection, "CREATE TABLE IF NOT EXISTS KeyValue (RowKey TEXT PRIMARY KEY, Level INTEGER, Scene INTEGER, Text TEXT)");
			Execute(connection, "CREATE TABLE IF NOT EXISTS Inventory (Id INTEGER PRIMARY KEY AUTOINCREMENT, Item TEXT UNIQUE, Level INTEGER, UseTimes INTEGER)");
			return connection;
		}

		static int Execute(SqliteConnection con, string sql, params object[] values)
		{
			using (SqliteCommand cmd = Command(con, sql, values))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Values are bound in order to $p0, $p1 ...
		/// </summary>
		static SqliteCommand Command(SqliteConnection con, string sql, object[] values)
		{
			SqliteCommand cmd = con.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
			{
				cmd.Parameters.AddWithValue("$p" + i, values[i] ?? DBNull.Value);
			}
			return cmd;
		}

		static object Scalar(SqliteConnection con, string sql, params object[] values)
		{
			using (SqliteCommand cmd = Command(con, sql, values))
			{
				return cmd.ExecuteScalar();
			}
		}

		#region 键值表
		/// <summary>
		/// Inserts the row, or replaces the one with the same key.
		/// </summary>
		public void AddData(string rowKey, int level, int scene, string text)
		{
			SqliteConnection con = Open();
			Execute(con, "INSERT OR REPLACE INTO KeyValue (RowKey, Level, Scene, Text) VALUES ($p0, $p1, $p2, $p3)", rowKey, level, scene, text);
		}

		/// <summary>
		/// The stored text, or "-1" when there is no row with that key.
		/// </summary>
		public string GetValue(string rowKey)
		{
			SqliteConnection con = Open();
			object v = Scalar(con, "SELECT Text FROM KeyValue WHERE RowKey = $p0", rowKey);
			if (v == null || v is DBNull)
				return "-1";
			return (string)v;
		}
		#endregion

		#region 背包
		/// <summary>
		/// A new item goes to the end of the inventory. An item already there keeps its place and
		/// gets useTimes more uses.
		/// </summary>
		public void Add_inventoryItem(string itemName, int level, int useTimes)
		{
			SqliteConnection con = Open();
			Execute(con, "INSERT INTO Inventory (Item, Level, UseTimes) VALUES ($p0, $p1, $p2) ON CONFLICT(Item) DO UPDATE SET UseTimes = UseTimes + excluded.UseTimes", itemName, level, useTimes);
		}

		/// <summary>
		/// Item names in the order they were got.
		/// </summary>
		public ArrayList GetAllInventory()
		{
			ArrayList list = new ArrayList();
			SqliteConnection con = Open();
			using (SqliteCommand cmd = Command(con, "SELECT Item FROM Inventory ORDER BY Id", new object[0]))
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
					list.Add(reader.GetString(0));
			}
			return list;
		}

		/// <summary>
		/// Uses left, 0 when the item is not in the inventory.
		/// </summary>
		public int GetItemCount(string itemName)
		{
			SqliteConnection con = Open();
			object v = Scalar(con, "SELECT UseTimes FROM Inventory WHERE Item = $p0", itemName);
			if (v == null || v is DBNull)
				return 0;
			return Convert.ToInt32(v);
		}

		/// <summary>
		/// Takes one use; the item leaves the inventory when none is left. False when it is not there.
		/// </summary>
		public bool UseItem(string itemName)
		{
			SqliteConnection con = Open();
			if (Execute(con, "UPDATE Inventory SET UseTimes = UseTimes - 1 WHERE Item = $p0", itemName) == 0)
				return false;
			Execute(con, "DELETE FROM Inventory WHERE Item = $p0 AND UseTimes <= 0", itemName);
			return true;
		}
		#endregion

		#region 删除
		/// <summary>
		/// Deletes the rows of that level from both tables.
		/// </summary>
		public void DeleteAllTableInfo(int level)
		{
			SqliteConnection con = Open();
			Execute(con, "DELETE FROM KeyValue WHERE Level = $p0", level);
			Execute(con, "DELETE FROM Inventory WHERE Level = $p0", level);
		}

		public void DeleteAll()
		{
			SqliteConnection con = Open();
			Execute(con, "DELETE FROM KeyValue");
			Execute(con, "DELETE FROM Inventory");
		}
		#endregion
	}
}
