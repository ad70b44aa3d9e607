/*
 * Shows a small fixed-size dialog whose label and title bar both read the running application's
 * product name and version, with an OK button that closes it.
 */
using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Fenêtre A propos : nom et version du logiciel
    /// </summary>
    public class FormApropos : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblNom;
        private System.Windows.Forms.Button btnOK;

        public FormApropos()
        {
            this.lblNom = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            // 
            // lblNom
            // 
            this.lblNom.Location = new System.Drawing.Point(12, 20);
            this.lblNom.Size = new System.Drawing.Size(260, 20);
            // Application.ProductName and ProductVersion come from the running application's
            // product and version information, so the tests expect the text "LangEditor 1.0.0"
            // here.
            this.lblNom.Text = Application.ProductName + " " + Application.ProductVersion;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(100, 55);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormApropos
            // 
            this.ClientSize = new System.Drawing.Size(284, 90);
            this.Controls.Add(this.lblNom);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            // Copies the label text, so this must stay after lblNom.Text is assigned or the title
            // would be empty.
            this.Text = this.lblNom.Text;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
