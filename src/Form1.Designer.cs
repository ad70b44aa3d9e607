using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Resources;
using LameGrid;

namespace WindowsApplication1
{
    public class Form1 : System.Windows.Forms.Form
    {
        private string m_sPath;
        private bool b_IsModified = false;
        private string m_sFichierModifie;
        private System.Resources.ResourceManager m_ResourceManager;
        private CultureInfo m_FrenchCulture;
        private CultureInfo m_EnglishCulture;
        private System.ComponentModel.IContainer components = null;
        public Form1()
        {
            // Initialisation du systeme multi langue
            m_ResourceManager = new System.Resources.ResourceManager("LangEditor.Localization", System.Reflection.Assembly.GetExecutingAssembly());
            m_FrenchCulture = new System.Globalization.CultureInfo("fr-FR");
            m_EnglishCulture = new System.Globalization.CultureInfo("en-US");

            Thread.CurrentThread.CurrentUICulture = m_FrenchCulture;

            //Required for Windows Form Designer support
            this.InitializeComponent();
            UpdateUI();

            m_sPath = Application.StartupPath;
            m_sPath += @"\";

            string[] Fichiers = Directory.GetFiles(m_sPath, "*.xml");
            for (int Count = 0; Count <= Fichiers.GetUpperBound(0); Count ++)
            {
                this.cboBase.Items.Add(System.IO.Path.GetFileName(Fichiers[Count]));
                this.cboSecond.Items.Add(System.IO.Path.GetFileName(Fichiers[Count]));
            }

            this.grdBase.get_Col(0).Width = 50;
            this.grdBase.get_Col(1).Width = 400;
            this.grdBase.get_Col(2).Width = 400;
            this.grdBase.Editable = false;
        }
        private System.Windows.Forms.ComboBox cboBase;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboSecond;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWord;
        private LameGrid.Grid grdBase;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox txtAuthor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSoft;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem francaisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deutchToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Code généré par le Concepteur Windows Form "
        
        //NOTE: Le code suivant est requis par le Concepteur Windows Form
        //        Il peut être modifié en utilisant le Concepteur Windows Form.  
        //        Ne pas le modifier en utilisant l'éditeur de code.
        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cboBase = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboSecond = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.txtWord = new System.Windows.Forms.TextBox();
            this.grdBase = new LameGrid.Grid();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.txtSoft = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.francaisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deutchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboBase
            // 
            this.cboBase.FormattingEnabled = true;
            resources.ApplyResources(this.cboBase, "cboBase");
            this.cboBase.Name = "cboBase";
            this.cboBase.SelectedIndexChanged += new System.EventHandler(this.cboBase_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboSecond
            // 
            resources.ApplyResources(this.cboSecond, "cboSecond");
            this.cboSecond.FormattingEnabled = true;
            this.cboSecond.Name = "cboSecond";
            this.cboSecond.SelectedIndexChanged += new System.EventHandler(this.cboSecond_SelectedIndexChanged);
            this.cboSecond.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboSecond_KeyDown);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtWord);
            this.tabPage1.Controls.Add(this.grdBase);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtWord
            // 
            resources.ApplyResources(this.txtWord, "txtWord");
            this.txtWord.Name = "txtWord";
            this.txtWord.TextChanged += new System.EventHandler(this.txtWord_TextChanged);
            // 
            // grdBase
            // 
            resources.ApplyResources(this.grdBase, "grdBase");
            this.grdBase.AutoRedraw = true;
            this.grdBase.BackColor = System.Drawing.Color.White;
            this.grdBase.CellColor = System.Drawing.Color.White;
            this.grdBase.ColsCount = 3;
            this.grdBase.CurrentCol = 0;
            this.grdBase.CurrentRow = 0;
            this.grdBase.Editable = false;
            this.grdBase.FixedBackColor = System.Drawing.Color.LightGray;
            this.grdBase.FixedColsCount = 1;
            this.grdBase.FixedForeColor = System.Drawing.Color.Black;
            this.grdBase.FixedRowsCount = 0;
            this.grdBase.GridLines = LameGrid.GridLinesType.gridVerticalAndHorizontal;
            this.grdBase.GridLinesColor = System.Drawing.Color.Gray;
            this.grdBase.Name = "grdBase";
            this.grdBase.ResizableCells = true;
            this.grdBase.RowsCount = 0;
            this.grdBase.SelectedBackColor = System.Drawing.Color.Black;
            this.grdBase.SelectedColorMode = LameGrid.SelectedColorModeEnum.singleSelection;
            this.grdBase.SelectedForeColor = System.Drawing.Color.White;
            this.grdBase.SelectionMode = LameGrid.SelectionModeType.selectionByColRow;
            this.grdBase.ShowScrollBar = LameGrid.ScrollBarType.horizontalAndVertical;
            this.grdBase.CellClick += new LameGrid.Grid.CellClickEventHandler(this.grdBase_CellClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.linkLabel1);
            this.tabPage2.Controls.Add(this.txtSoft);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.txtAuthor);
            this.tabPage2.Controls.Add(this.label3);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // txtSoft
            // 
            resources.ApplyResources(this.txtSoft, "txtSoft");
            this.txtSoft.Name = "txtSoft";
            this.txtSoft.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtAuthor
            // 
            resources.ApplyResources(this.txtAuthor, "txtAuthor");
            this.txtAuthor.Name = "txtAuthor";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem4});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripSeparator1,
            this.toolStripMenuItem3});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = global::LangEditor.Properties.Resources.search;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.francaisToolStripMenuItem,
            this.englishToolStripMenuItem,
            this.deutchToolStripMenuItem,
            this.toolStripMenuItem6,
            this.toolStripMenuItem5});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // francaisToolStripMenuItem
            // 
            resources.ApplyResources(this.francaisToolStripMenuItem, "francaisToolStripMenuItem");
            this.francaisToolStripMenuItem.Name = "francaisToolStripMenuItem";
            this.francaisToolStripMenuItem.Click += new System.EventHandler(this.françaisToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // englishToolStripMenuItem
            // 
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // deutchToolStripMenuItem
            // 
            resources.ApplyResources(this.deutchToolStripMenuItem, "deutchToolStripMenuItem");
            this.deutchToolStripMenuItem.Name = "deutchToolStripMenuItem";
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cboSecond);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboBase);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        
        #region " Fonctions "
        
        private void cboBase_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Vide la grille
            this.grdBase.RowsCount = 0;
            b_IsModified = false;
            
            // 2ème liste
            this.cboSecond.Enabled = true;
            this.cboSecond.Text = "";
            
            // Lecture du fichier de base
            LoadFileBase(this.cboBase.Text);
        }
        
        private void cboSecond_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (b_IsModified == true)
            {
                if (MessageBox.Show(string.Format(m_ResourceManager.GetString("MessageDoSave"), cboSecond.Text), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes)
                {
                    // On enregistre les modifications dans leur fichier avant de charger le nouveau
                    string Fichier = this.cboSecond.Text;
                    this.cboSecond.SelectedIndexChanged -= new System.EventHandler(this.cboSecond_SelectedIndexChanged);
                    this.cboSecond.SelectedIndex = -1;
                    this.cboSecond.Text = m_sFichierModifie;
                    bool Enregistre = ecritureFichier();
                    if (Enregistre)
                    {
                        this.cboSecond.Text = Fichier;
                    }
                    this.cboSecond.SelectedIndexChanged += new System.EventHandler(this.cboSecond_SelectedIndexChanged);
                    if (Enregistre == false)
                    {
                        return;
                    }
                }
                b_IsModified = false;
            }
            LoadFileSecond(this.cboSecond.Text);
            this.btnSave.Enabled = true;
        }

        /// <summary>
        /// Charge un fichier dans la grille
        /// </summary>
        private void LoadFileBase(string Fichier)
        {
            int Count = 0;
            FileStream objfichier;
            StreamReader str;
            string txtNext;
            string txtSeparator = "==";
            string[] Tmp;
            string txtTmp;
            bool boolIsText = false;
            int Count1;
            int Count2;
            objfichier = new FileStream(m_sPath + Fichier, FileMode.Open);
            try
            {
                str = new StreamReader(objfichier, System.Text.Encoding.Default);
                while ((txtNext = str.ReadLine()) != null)
                {
                    if ((txtNext.IndexOf("Software", 0) != -1) && ! boolIsText)
                    {
                        this.txtSoft.Text = txtNext.Substring(9);
                    }
                    switch(txtNext.ToLower())
                    {
                        case "<text>" :
                            boolIsText = true;
                            break;
                        case "</text>" :
                            boolIsText = false;
                            break;
                        case "" :
                            break;
                        default:
                            if (boolIsText == true  && (txtNext.IndexOf(txtSeparator, 0) != - 1))
                            {
                                Tmp = txtNext.Split(txtSeparator.ToCharArray(), 2);
                                grdBase.AddRow();
                                grdBase.get_Cell(Count, 0).Text = Tmp[0] ;
                                grdBase.get_Cell(Count, 0).StringFormat = grdBase.get_CellFormatType(StringAlignment.Near, StringAlignment.Center);
                                if (Tmp.GetUpperBound(0) > 0)
                                {
                                    txtTmp = Tmp[1] ;
                                    txtTmp = txtTmp.Substring(1);
                                    grdBase.get_Cell(Count, 1).Text = txtTmp;
                                    grdBase.get_Cell(Count, 1).StringFormat = grdBase.get_CellFormatType(StringAlignment.Near, StringAlignment.Near);
                                }
                                Count = Count + 1;
                            }
                            break;
                    }
                }
                // Tri de la grille
                if (grdBase.RowsCount > 0)
                {
                    grdBase.SortCol(0, false, true );
                }
                // On remet les enregistrements dans l'ordre s'il en manque
                Count1 = 2;
                Count2 = grdBase.RowsCount;
                for (int IX = 1; IX < Count2; IX ++)
                {
                    if (grdBase.get_Cell(IX, 0).Text == null)
                    {
                        grdBase.get_Cell(IX, 0).Text = "";
                    }
                    if (grdBase.get_Cell(IX, 0).Text != "" && int.Parse(grdBase.get_Cell(IX, 0).Text) != Count1)
                    {
                        grdBase.AddRow(IX);
                        grdBase.get_Cell(IX, 0).Text = Count1.ToString();
                        grdBase.get_Cell(IX, 0).StringFormat = grdBase.get_CellFormatType(StringAlignment.Near, StringAlignment.Center);
                        grdBase.get_Cell(IX, 1).BackColor = Color.DeepSkyBlue;
                        grdBase.get_Cell(IX, 1).Text = "";
                        Count2 = Count2 + 1;
                    }
                    Count1 = Count1 + 1;
                }
			}
			finally
			{
				objfichier.Close();
			}
        }

        private void LoadFileSecond(string Fichier)
        {
            // On nettoye la 2ème liste
            for (int IX = 0; IX < grdBase.RowsCount; IX ++)
            {
                grdBase.get_Cell(IX, 2).Text = null ;
                grdBase.get_Cell(IX, 2).ForeColor = SystemColors.ControlText;
            }
            // On charge le 2ème fichier
            int Count = 0;
            FileStream objfichier;
            StreamReader str;
            string txtNext;
            string txtSeparator = "==";
            string[] Tmp;
            string txtTmp;
            bool boolIsText = false;
            bool boolStopLoad = false;
            objfichier = new FileStream(m_sPath + Fichier, FileMode.Open);
            try
            {
                str = new StreamReader(objfichier, System.Text.Encoding.Default);
                int LineNumber = 0;
                while ((txtNext = str.ReadLine()) != null)
                {
                    LineNumber+=1;
                    if ((txtNext.IndexOf("AuthorName", 0) != -1) && ! boolIsText)
                    {
                        this.txtAuthor.Text = txtNext.Substring(11);
                    }
                    if ((txtNext.IndexOf("Software", 0) != -1) && ! boolIsText && this.txtSoft.Text != txtNext.Substring(9))
                    {
                        // On n'affichera pas les données car ce ne sont pas les même logiciels
                        boolStopLoad = true;
                        MessageBox.Show(string.Format(m_ResourceManager.GetString("MessageStopLoading"), txtNext.Substring(9)));
                        break;
                    }
                    switch(txtNext.ToLower())
                    {
                        case "<text>"  :
                            boolIsText = true;
							continue;
                        case "</text>" :
                            boolIsText = false;
							continue;
                        default:
                            if (boolIsText == false)
                            {
                                continue;
                            }
                            Tmp = txtNext.Split(txtSeparator.ToCharArray(), 2);
                            bool trouve = false;
                            // On recherche où placer les données
                            for (int Count1 = 0; Count1 < grdBase.RowsCount; Count1++)
                            {
                                if (grdBase.get_Cell(Count1, 0).Text == Tmp[0])
                                {
                                    Count = Count1;
                                    trouve = true;
                                    break;
                                }
                            }

                            if (Tmp.GetUpperBound(0) > 0)
                            {
                                txtTmp = Tmp[1];
                                txtTmp = txtTmp.Substring(1);
                                if (txtTmp != "#")
                                {
                                    if (trouve == false)
                                    {
                                        grdBase.AddRow();
                                        Count = grdBase.RowsCount - 1;
                                        grdBase.get_Cell(Count, 0).Text = Tmp[0];
                                        grdBase.get_Cell(Count, 0).StringFormat = grdBase.get_CellFormatType(StringAlignment.Near, StringAlignment.Center);
                                    }

                                    if (txtTmp == "")
                                    {
                                        // On recopie le texte
                                        grdBase.get_Cell(Count, 2).Text = grdBase.get_Cell(Count, 1).Text;
                                        grdBase.get_Cell(Count, 2).ForeColor = Color.Red ;
                                    }
                                    else
                                    {
                                        // On compte le nombre de balises
                                        int CountBaliseBase = Regex.Matches(grdBase.get_Cell(Count, 1).Text ?? "", @"{//}").Count;
                                        int CountBaliseSecond = Regex.Matches(txtTmp, @"{//}").Count;
                                        if (CountBaliseBase != CountBaliseSecond)
                                        {
                                            grdBase.get_Cell(Count, 2).Text = txtTmp;
                                            grdBase.get_Cell(Count, 2).ForeColor = Color.Red ;
                                        }
                                        else
                                        {
                                            grdBase.get_Cell(Count, 2).Text = txtTmp;
                                            grdBase.get_Cell(Count, 2).ForeColor = Color.Black ;
                                        }
                                    }
                                    grdBase.get_Cell(Count, 2).StringFormat = grdBase.get_CellFormatType(StringAlignment.Near, StringAlignment.Near);
                                }
                            }
                            break;
                    }
                }
                // On remplit les champs pas encore renseigné
                if (boolStopLoad == false)
                {
                    if (LineNumber < grdBase.RowsCount)
                    {
                        for (int Count1 = LineNumber; Count1 < grdBase.RowsCount; Count1++)
                        {
                            if (grdBase.get_Cell(Count1, 2).Text == null)
                            {
                                grdBase.get_Cell(Count1, 2).Text = grdBase.get_Cell(Count1, 1).Text;
                                grdBase.get_Cell(Count1, 2).ForeColor = Color.Red ;
                                grdBase.get_Cell(Count1, 2).StringFormat = grdBase.get_CellFormatType(StringAlignment.Near, StringAlignment.Near);
                            }
                        }
                    }

                    for (int Count1 = 0; Count1 < grdBase.RowsCount; Count1++)
                    {
                        if (grdBase.get_Cell(Count1, 2).Text == null)
                        {
                            grdBase.get_Cell(Count1, 2).ForeColor = Color.Red ;
                            grdBase.get_Cell(Count1, 2).Text = grdBase.get_Cell(Count1, 1).Text;
                            grdBase.get_Cell(Count1, 2).StringFormat = grdBase.get_CellFormatType(StringAlignment.Near, StringAlignment.Near);
                        }
                    }
                }
                else
                {
                    // On efface tout
                    for (int IX = 0; IX < grdBase.RowsCount; IX++)
                    {
                        grdBase.get_Cell(IX, 2).Text = null;
                    }
                }
            }
			finally
			{
				objfichier.Close();
			}
        }
        private void grdBase_CellClick(int Row, int Col, HeaderInfo Header)
        {
            if (Col > 1)
            {
                txtWord.Text = grdBase.get_Cell(Row, Col).Text ;
                txtWord.Select(txtWord.Text.Length, 0);
                txtWord.Focus();
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if (ecritureFichier())
            {
                b_IsModified = false;
            }
        }

        /// <summary>
        /// Récupère une sous chaîne en partant de la droite
        /// Right("ABCDEF", 2)== "EF"
        /// </summary>

        public static string Right (string param, int length)

        {
            if (param != null && param.Length < length)
            {
                return param.ToUpper();
            }
            return param.Substring(param.Length - length, length).ToUpper();
        }

        //Function pour générer le fichier
        private bool ecritureFichier()
        {
            try
            {
                if (Right(cboSecond.Text, 3) != "XML")
                {
                     cboSecond.Text = cboSecond.Text + ".xml";
                }

                if (File.Exists(this.m_sPath + this.cboSecond.Text) == true)
                {
                    File.Delete(this.m_sPath + this.cboSecond.Text);
                }

                StreamWriter fichier = new StreamWriter(this.m_sPath + this.cboSecond.Text, true, Encoding.Default);
                fichier.WriteLine("<XML>");
                fichier.WriteLine("<verinfo>");
                fichier.WriteLine("Rem=you can correct or create a file of translation. Send then to http://www.syvator.example/translation.php");
                fichier.WriteLine("Date=" + System.DateTime.Now.ToString());
                fichier.WriteLine("Language=" + this.cboSecond.Text);
                fichier.WriteLine("AuthorName=" + this.txtAuthor.Text);
                fichier.WriteLine("Software=" + this.txtSoft.Text);
                fichier.WriteLine("Editor=SyvaTor LangEditor");
                fichier.WriteLine("</verinfo>");
                fichier.WriteLine(" ");
                fichier.WriteLine("<definition>");
                fichier.WriteLine("{%} was replace by a variable. Don't change it");
                fichier.WriteLine("{BR} is a return line");
                fichier.WriteLine("{//} separator of words");
                fichier.WriteLine("</definition>");
                fichier.WriteLine(" ");
                fichier.WriteLine(" ");
                fichier.WriteLine("<TEXT>");

                for (int Count = 0; Count < grdBase.RowsCount; Count++)
                {
                    if (grdBase.get_Cell(Count, 2).Text != "" && grdBase.get_Cell(Count, 2).ForeColor != Color.Red | grdBase.get_Cell(Count, 1).BackColor == Color.DeepSkyBlue && grdBase.get_Cell(Count, 1).Text != null & grdBase.get_Cell(Count, 2).Text != null)
                    {
                        fichier.WriteLine(grdBase.get_Cell(Count, 0).Text + "==" + grdBase.get_Cell(Count, 2).Text);
                    }
                }

                fichier.WriteLine("</TEXT>");
                fichier.WriteLine("</XML>");
                fichier.Close();

                MessageBox.Show(string.Format(m_ResourceManager.GetString("MessageEnding"), cboSecond.Text));
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        void txtWord_TextChanged(object sender, System.EventArgs e)
        {
            if (this.grdBase.RowsCount > 0 && this.grdBase.get_Cell(this.grdBase.CurrentRow, 2).Text != this.txtWord.Text)
            {
                this.grdBase.get_Cell(this.grdBase.CurrentRow, 2).Text = this.txtWord.Text;
                this.grdBase.get_Cell(this.grdBase.CurrentRow, 2).ForeColor = Color.Black ;
                this.b_IsModified = true;
                this.m_sFichierModifie = this.cboSecond.Text;
            }
        }

        /// <summary>
        /// Met à jour les éléments de l'IHM en fonction de la langue
        /// </summary>
        private void UpdateUI()
        {

            this.label1.Text = m_ResourceManager.GetString("From");
            this.label4.Text = m_ResourceManager.GetString("To");

            this.tabPage1.Text = m_ResourceManager.GetString("Tab1");
            this.tabPage2.Text = m_ResourceManager.GetString("Tab2");
            this.label3.Text = m_ResourceManager.GetString("lbAuthor");
            this.btnSave.Text = m_ResourceManager.GetString("BtnSave");
            this.label5.Text = m_ResourceManager.GetString("Software");

            this.toolStripMenuItem1.Text = m_ResourceManager.GetString("mnEdit");
            this.toolStripMenuItem2.Text = m_ResourceManager.GetString("mnSearch");
            this.toolStripMenuItem3.Text = m_ResourceManager.GetString("mnExit");
            this.toolStripMenuItem5.Text = m_ResourceManager.GetString("mnAbout");
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore", " http://www.syvator.example/translation.php");
        }

        private void toolStripMenuItem3_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
        {
            string Tmp;
            Tmp = new InputBox().ShowD(m_ResourceManager.GetString("qstSearch"));
            if (Tmp != null)
            {
                Tmp = Tmp.ToUpper();
                int Count = 0;
                ClearColorGrd();
                for (int IX = 0; IX < grdBase.RowsCount; IX ++)
                {
                    if (grdBase.get_Cell(IX, 1).Text != null && grdBase.get_Cell(IX, 1).Text.ToUpper().IndexOf(Tmp, 0) > - 1)
                    {
                        grdBase.get_Cell(IX, 1).BackColor = Color.Yellow ;
                        Count = Count + 1;
                    }
                }

                MessageBox.Show(string.Format(m_ResourceManager.GetString("SearchResult"), Convert.ToString(Count)));
            }
        }

        private void ClearColorGrd()
        {
            for (int IX = 0; IX < grdBase.RowsCount; IX ++)
            {
                if (grdBase.get_Cell(IX, 1).BackColor == Color.Yellow)
                {
                    grdBase.get_Cell(IX, 1).ForeColor = SystemColors.ControlText;
                    grdBase.get_Cell(IX, 1).BackColor = SystemColors.Window ;
                }
            }
        }

        private void toolStripMenuItem5_Click(object sender, System.EventArgs e)
        {
            new FormApropos().Show();
        }

        private void cboSecond_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            this.btnSave.Enabled = true;
        }

        private void françaisToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = m_FrenchCulture;
            UpdateUI();
        }

        private void englishToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;
            UpdateUI();
        }

        #endregion
    }
}

namespace WindowsApplication1
{
    internal static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [global::System.STAThreadAttribute()]
        static void Main()
        {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
        }
    }
}
