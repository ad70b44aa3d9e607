using System.Windows.Forms;

namespace WindowsApplication1
{
    /// <summary>
    /// Pose une question et rend la réponse, null si l'utilisateur annule ou ne tape rien
    /// </summary>
    public class InputBox
    {
        public string ShowD(string Question)
        {
            string Reponse = Microsoft.VisualBasic.Interaction.InputBox(Question, Application.ProductName, "", -1, -1);
            if (Reponse == "")
            {
                return null;
            }
            return Reponse;
        }
    }
}
