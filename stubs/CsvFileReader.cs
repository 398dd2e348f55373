// Stand-in for the CsvFile reader library: reads the CSV text of the TextAsset at a Resources
// path; the parsing is done by the NuGet package CsvHelper.
using System;
using System.Collections.Generic;
using System.IO;
using CsvHelper;
using UnityEngine;

namespace CsvFile
{
	public enum EmptyLineBehavior
	{
		NoColumns
	}

	public class CsvFileReader : IDisposable
	{
		readonly CsvReader m_reader;

		public CsvFileReader(string sResourcePath, EmptyLineBehavior emptyLineBehavior)
		{
			TextAsset asset = Resources.Load<TextAsset>(sResourcePath);
			if (asset == null)
			{
				throw new FileNotFoundException("No resource at " + sResourcePath);
			}
			m_reader = CsvReader.Create(asset.bytes, new CsvReaderOptions { HasHeader = false });
		}

		/// <summary>Fills columns with the next row; false at the end.</summary>
		public bool ReadRow(List<string> columns)
		{
			columns.Clear();
			if (!m_reader.Read())
			{
				return false;
			}
			for (int i = 0; i < m_reader.FieldCount; i++)
			{
				columns.Add(m_reader.GetString(i));
			}
			return true;
		}

		public void Dispose()
		{
			m_reader.Dispose();
		}
	}
}
