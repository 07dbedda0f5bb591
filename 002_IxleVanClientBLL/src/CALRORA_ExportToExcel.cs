/*
 * Exports a DataGridView, or a DevExpress grid, tree list or chart, to a file chosen by the user
 * or named by the caller. Each method returns the written path, or "" when the user cancels or the
 * export fails. Every method follows the same steps: an empty XlsFileName shows a save dialog
 * filtered to .xls, and any other value becomes the dialog's FileName without showing it. OpenFile
 * then creates the stream. The DataGridView method writes tab-separated text itself, while the
 * other three pass the stream to the control's ExportToXls. Errors are shown through
 * MessageProcess instead of being thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraCharts;
using IxleVan.Common.EnterpriseLibrary.Windows;

namespace IxleVan.Client.BLL
{
	/// <summary>
	/// Excel导出类
	/// </summary>
	public class CALRORA_ExportToExcel
	{
		public CALRORA_ExportToExcel()
		{}

		/// <summary>
		/// 通用DataGridView 导出至Excel格式数据
		/// </summary>
		public static string ExportDataGridViewToExcel(DataGridView dataGridview1, string XlsFileName)
		{
			// The dialog is created in both branches because its OpenFile call opens the stream,
			// even when XlsFileName was given and no dialog is shown.
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			if (XlsFileName == string.Empty)
			{
				saveFileDialog.Filter = "Excel files (*.xls)|*.xls";
				saveFileDialog.FilterIndex = 0;
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.CreatePrompt = true;
				saveFileDialog.Title = "导出Excel文件到";
                // Cancel or close returns "" before any file is touched.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return "";
				}
			}
			else
			{
				saveFileDialog.FileName = XlsFileName;
			}
			// Captured before writing so that the catch blocks can set it to "" to mark a failure.
			string fileName = saveFileDialog.FileName;

			try
			{
				// OpenFile creates or overwrites the file; if it throws, for example because
				// another program holds the file, the outer catch shows the file-in-use warning.
				Stream stream = saveFileDialog.OpenFile();
				// Text is written in the GB2312 encoding instead of StreamWriter's default UTF-8.
				StreamWriter streamWriter = new StreamWriter(stream, System.Text.Encoding.GetEncoding("gb2312"));
				string headerLine = "";
				try
				{

					//写标题
					for (int i = 0; i < dataGridview1.ColumnCount; i++)
					{
						if (i > 0)
						{
							headerLine += "\t";
						}
						headerLine += dataGridview1.Columns[i].HeaderText;
					}
					streamWriter.WriteLine(headerLine);
					//写内容
					for (int j = 0; j < dataGridview1.Rows.Count; j++)
					{
						string rowLine = "";
						for (int k = 0; k < dataGridview1.Columns.Count; k++)
						{
							if (k > 0)
							{
								rowLine += "\t";
							}
							// Convert.ToString turns a null cell value into "", so empty cells
							// still keep their tab position in the line.
							rowLine += Convert.ToString(dataGridview1.Rows[j].Cells[k].Value);
						}
						streamWriter.WriteLine(rowLine);
					}
					streamWriter.Close();
					stream.Close();
				}
				catch (Exception ee)
				{
					// A write failure shows the full exception text and clears the returned path.
					MessageProcess.ShowError(ee.ToString());
					fileName = "";
				}
				finally
				{
					streamWriter.Close();
					stream.Close();
				}
			}
			catch {MessageProcess.ShowWarning("当前文件正在使用，请关闭后再操作！"); fileName = ""; }
			
			return fileName;
		}
		
		/// <summary>
		/// 网格控件 GridControl 导出至Excel格式数据
		/// </summary>
		public static string ExportXtraGridToExcel(GridControl GridControl1, string XlsFileName)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			if (XlsFileName == string.Empty)
			{
				saveFileDialog.Filter = "Excel files (*.xls)|*.xls";
				saveFileDialog.FilterIndex = 0;
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.CreatePrompt = true;
				saveFileDialog.Title = "导出Excel文件到";
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return "";
				}
			}
			else
			{
				saveFileDialog.FileName = XlsFileName;
			}

			try
			{
				using (Stream stream = saveFileDialog.OpenFile())
				{
					// The using block closes the stream whether or not the export throws.
					GridControl1.ExportToXls(stream);
				}
			}
			catch {MessageProcess.ShowWarning("当前文件正在使用，请关闭后再操作！"); return ""; }

			// The path is returned only when the file was written; a failure gives "".
			return saveFileDialog.FileName;
		}

		/// <summary>
		/// 树控件TreeList 导出至Excel格式数据
		/// </summary>
		public static string ExportXtraTreeListToExcel(TreeList TreeList1, string XlsFileName)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			if (XlsFileName == string.Empty)
			{
				saveFileDialog.Filter = "Excel files (*.xls)|*.xls";
				saveFileDialog.FilterIndex = 0;
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.CreatePrompt = true;
				saveFileDialog.Title = "导出Excel文件到";
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return "";
				}
			}
			else
			{
				saveFileDialog.FileName = XlsFileName;
			}

			try
			{
				Stream stream = saveFileDialog.OpenFile();
				try
				{
                    // The wait dialog is shown only after the file has opened, and it is closed on
                    // both the failure path and the success path.
                    CALRORA_Utility.CreateWaitDialog();
                    CALRORA_Utility.SetWaitDialogCaption("正在导出Excel，可能需要几分钟时间，请不要关闭程序！");
					TreeList1.ExportToXls(stream);
					
				}
				catch
				{
                    CALRORA_Utility.CloseWaitDialog();
					stream.Close();

					// Any exception from the export gets this timeout message, whatever its cause,
					// and the method returns "".
					MessageProcess.ShowWarning("导出数据超时！可能是记录集数据过多！");
					return "";
				}
                CALRORA_Utility.CloseWaitDialog();
				stream.Close();

			}
			catch { MessageProcess.ShowWarning("当前文件正在使用，请关闭后再操作！"); return ""; }
			return saveFileDialog.FileName;
			
		}
		/// <summary>
		/// 图表ChartControl 导出至Excel格式数据
		/// </summary>
		public static string ExportXtraChartToExcel(ChartControl ChartControl1, string XlsFileName)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			if (XlsFileName == string.Empty)
			{
				saveFileDialog.Filter = "Excel files (*.xls)|*.xls";
				saveFileDialog.FilterIndex = 0;
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.CreatePrompt = true;
				saveFileDialog.Title = "导出Excel文件到";
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return "";
				}
			}
			else
			{
				saveFileDialog.FileName = XlsFileName;
			}
			try
			{
				using (Stream stream = saveFileDialog.OpenFile())
				{
					ChartControl1.ExportToXls(stream);
				}
			}
			catch { MessageProcess.ShowWarning("当前文件正在使用，请关闭后再操作！"); return ""; }

			return saveFileDialog.FileName;
		}



	}
}
