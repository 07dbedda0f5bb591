/*
 * Main window showing one page of 招标 rows at a time: Load asks for page 1, and each page change on
 * pageSplit asks for the page it now shows. Each request starts its own background thread, which
 * fetches the page and hands the grid and the table to inter.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using IxleVan.Client.BLL;
using IxleVan.Common.PhisCtrl;
using ObtaTo;

namespace LoginDemo
{
    /// <summary>
    /// 主窗体：招标信息分页列表
    /// </summary>
    public class frmMain : Form
    {
        #region 控件

        public DataGrid dgZbxx = new DataGrid();
        public PhisPageSplit pageSplit = new PhisPageSplit();
        private Inter inter = new Inter();

        #endregion

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 布局
        /// </summary>
        private void InitializeComponent()
        {
            this.IsMdiContainer = true;
            this.Text = GetSysCacheItem.RYXM + " - " + GetSysCacheItem.JGMC;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.WindowState = FormWindowState.Maximized;
            dgZbxx.Dock = DockStyle.Fill;
            dgZbxx.ReadOnly = true;
            pageSplit.Dock = DockStyle.Bottom;
            this.Controls.Add(dgZbxx);
            this.Controls.Add(pageSplit);

            this.Load += new EventHandler(frmMain_Load);
            pageSplit.ZdyPageChanged += new EventPagingHandler(pageSplit_ZdyPageChanged);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            LoadPage(1);
        }

        private void pageSplit_ZdyPageChanged(EventPageChangedArg e)
        {
            LoadPage(pageSplit.ZdyPageNumber);
        }

        /// <summary>
        /// 在工作线程中取一页招标信息，经Inter显示在列表中，总数交给分页栏
        /// </summary>
        public Thread LoadPage(int pageindex)
        {
            // Page size and login code are read before the worker starts and are captured by the
            // lambda.
            int pagesize = pageSplit.ZdyPageSize;
            string username = GetSysCacheItem.DLDM;
            Thread worker = new Thread(() =>
            {
                int recordcount = 0;
                DataSet ds = CompanyZbxxDAL.CompanyZbxxPage(pagesize, pageindex, username, ref recordcount);
                inter.DataGridAdd(dgZbxx, ds == null ? null : ds.Tables[0]);
                if (pageindex == 1)
                {
                    // Only page 1 sets the total on pageSplit. Invoke runs the assignment on the
                    // UI thread and makes the worker wait until it is done.
                    this.Invoke(new MethodInvoker(() => pageSplit.ZdyRecordCount = recordcount));
                }
            });
            // A background thread does not keep the process alive after the main form closes.
            worker.IsBackground = true;
            worker.Start();
            return worker;
        }
    }
}
