// Remplaçant du contrôle LameGrid (aucun registre ne le sert) : une grille qui garde ses
// cellules, les dessine, défile et signale les clics, avec les seuls membres qu'appelle LangEditor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace LameGrid
{
    public enum GridLinesType { gridVerticalAndHorizontal }
    public enum SelectedColorModeEnum { singleSelection }
    public enum SelectionModeType { selectionByColRow }
    public enum ScrollBarType { horizontalAndVertical }

    /// <summary>
    /// En-tête cliqué : aucun, la grille n'a pas de ligne fixe
    /// </summary>
    public class HeaderInfo
    {
    }

    public class Column
    {
        public int Width = 100;
    }

    public class Cell
    {
        public string Text;
        public Color ForeColor = Color.Black;
        public Color BackColor;
        public StringFormat StringFormat;
    }

    public class Grid : ScrollableControl
    {
        public delegate void CellClickEventHandler(int Row, int Col, HeaderInfo Header);
        public event CellClickEventHandler CellClick;

        private List<Column> m_Cols = new List<Column>();
        private List<Cell[]> m_Rows = new List<Cell[]>();

        public bool AutoRedraw { get; set; }
        public Color CellColor { get; set; }
        public int CurrentCol { get; set; }
        public int CurrentRow { get; set; }
        public bool Editable { get; set; }
        public Color FixedBackColor { get; set; }
        public int FixedColsCount { get; set; }
        public Color FixedForeColor { get; set; }
        public int FixedRowsCount { get; set; }
        public GridLinesType GridLines { get; set; }
        public Color GridLinesColor { get; set; }
        public bool ResizableCells { get; set; }
        public Color SelectedBackColor { get; set; }
        public SelectedColorModeEnum SelectedColorMode { get; set; }
        public Color SelectedForeColor { get; set; }
        public SelectionModeType SelectionMode { get; set; }
        public ScrollBarType ShowScrollBar { get; set; }

        public Grid()
        {
            this.AutoScroll = true;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        public int ColsCount
        {
            get { return m_Cols.Count; }
            set
            {
                while (m_Cols.Count < value) m_Cols.Add(new Column());
                m_Cols.RemoveRange(value, m_Cols.Count - value);
            }
        }

        public int RowsCount
        {
            get { return m_Rows.Count; }
            set
            {
                while (m_Rows.Count < value) AddRow();
                m_Rows.RemoveRange(value, m_Rows.Count - value);
                Redessiner();
            }
        }

        private int HauteurLigne
        {
            get { return this.Font.Height + 4; }
        }

        public Column get_Col(int Col)
        {
            return m_Cols[Col];
        }

        public Cell get_Cell(int Row, int Col)
        {
            // La cellule rendue va sans doute changer : on la redessine, la taille de la grille ne bouge pas
            if (this.AutoRedraw)
            {
                Invalidate();
            }
            return m_Rows[Row][Col];
        }

        public StringFormat get_CellFormatType(StringAlignment Horizontal, StringAlignment Vertical)
        {
            StringFormat Format = new StringFormat();
            Format.Alignment = Horizontal;
            Format.LineAlignment = Vertical;
            return Format;
        }

        public void AddRow()
        {
            AddRow(m_Rows.Count);
        }

        public void AddRow(int Row)
        {
            Cell[] Ligne = new Cell[m_Cols.Count];
            for (int IX = 0; IX < Ligne.Length; IX++)
            {
                Ligne[IX] = new Cell();
                Ligne[IX].BackColor = this.CellColor;
            }
            m_Rows.Insert(Row, Ligne);
            Redessiner();
        }

        /// <summary>
        /// Trie les lignes entières selon une colonne, comme textes ou comme nombres
        /// </summary>
        public void SortCol(int Col, bool Descending, bool Numeric)
        {
            m_Rows.Sort(delegate(Cell[] A, Cell[] B)
            {
                int Resultat = Numeric ? Nombre(A[Col].Text).CompareTo(Nombre(B[Col].Text)) : string.CompareOrdinal(A[Col].Text, B[Col].Text);
                return Descending ? -Resultat : Resultat;
            });
            Redessiner();
        }

        private static double Nombre(string Texte)
        {
            double Valeur;
            double.TryParse(Texte, NumberStyles.Float, CultureInfo.InvariantCulture, out Valeur);
            return Valeur;
        }

        private void Redessiner()
        {
            if (!this.AutoRedraw)
            {
                return;
            }
            int Largeur = 0;
            foreach (Column Colonne in m_Cols)
            {
                Largeur += Colonne.Width;
            }
            this.AutoScrollMinSize = new Size(Largeur, m_Rows.Count * HauteurLigne);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
            int Hauteur = HauteurLigne;
            int Premiere = -this.AutoScrollPosition.Y / Hauteur;
            int Derniere = Math.Min(m_Rows.Count, Premiere + this.ClientSize.Height / Hauteur + 2);
            using (Pen Trait = new Pen(this.GridLinesColor))
            {
                for (int Row = Premiere; Row < Derniere; Row++)
                {
                    int X = 0;
                    for (int Col = 0; Col < m_Cols.Count; Col++)
                    {
                        Cell Cellule = m_Rows[Row][Col];
                        Rectangle Zone = new Rectangle(X, Row * Hauteur, m_Cols[Col].Width, Hauteur);
                        bool Choisie = Row == this.CurrentRow && Col == this.CurrentCol;
                        bool Fixe = Col < this.FixedColsCount;
                        Color Fond = Choisie ? this.SelectedBackColor : Fixe ? this.FixedBackColor : Cellule.BackColor;
                        Color Encre = Choisie ? this.SelectedForeColor : Fixe ? this.FixedForeColor : Cellule.ForeColor;
                        using (SolidBrush Pinceau = new SolidBrush(Fond))
                        {
                            g.FillRectangle(Pinceau, Zone);
                        }
                        using (SolidBrush Pinceau = new SolidBrush(Encre))
                        {
                            g.DrawString(Cellule.Text ?? "", this.Font, Pinceau, Zone, Cellule.StringFormat);
                        }
                        g.DrawRectangle(Trait, Zone);
                        X += m_Cols[Col].Width;
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int Row = (e.Y - this.AutoScrollPosition.Y) / HauteurLigne;
            int X = e.X - this.AutoScrollPosition.X;
            for (int Col = 0; Col < m_Cols.Count && Row < m_Rows.Count; Col++)
            {
                X -= m_Cols[Col].Width;
                if (X < 0)
                {
                    this.CurrentRow = Row;
                    this.CurrentCol = Col;
                    Invalidate();
                    if (CellClick != null)
                    {
                        CellClick(Row, Col, null);
                    }
                    return;
                }
            }
        }
    }
}
