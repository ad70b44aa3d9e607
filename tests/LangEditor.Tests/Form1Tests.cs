/*
 * Drives Form1 end to end by reaching its private controls through reflection. The constructor
 * writes three language files into the program's folder before creating and showing the form, and
 * Dispose removes every lgtest_ file and folder again. Modal dialogs block the test thread, so
 * Repondre must be called before the action that opens them: it queues answers that a WinForms
 * timer applies inside the dialog's own message loop. Tests run one at a time because they share
 * that folder and the form's application state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LameGrid;
using WindowsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Form1Tests : IDisposable
{
    // Le programme lit et écrit les fichiers de langue de son propre dossier
    static readonly string Dossier = Application.StartupPath + "/";
    /// <summary>
    /// Reaches private instance members of Form1, and also of Control and LinkLabel, so tests can
    /// call handlers without real input.
    /// </summary>
    const BindingFlags Prive = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly Form1 form;
    /// <summary>
    /// Answers are consumed in queue order, one per modal dialog. Each holds the DialogResult to
    /// return and an optional text to type.
    /// </summary>
    readonly Queue<KeyValuePair<DialogResult, string>> reponses = new Queue<KeyValuePair<DialogResult, string>>();
    readonly List<string> messages = new List<string>();

    public Form1Tests()
    {
        // The reference lists ids out of order and skips 4 and 6 to 9, which the opening test
        // expects as sorted rows 1 to 10 with empty gaps.
        Ecrire("lgtest_ref.xml", "Software=MonLogiciel", "3==Ouvrir", "1==Bonjour", "2==Quitter {//} Fermer", "10==Fermer", "5==Aide");
        // The translation leaves 3 empty, gives 2 no {//} marker unlike the reference, and adds 4
        // and 12, which the reference lacks.
        Ecrire("lgtest_tr.xml", "AuthorName=Jean\nSoftware=MonLogiciel", "1==Hello", "2==Quit", "3==", "4==Ancien {//} texte", "12==Nouveau");
        // Differs from the reference by its Software value, so the form must refuse it as a
        // translation.
        Ecrire("lgtest_autre.xml", "AuthorName=Paul\nSoftware=AutreLogiciel", "1==Hallo");
        // The form is created after the files exist, so its file lists already include them.
        form = new Form1();
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        foreach (string Fichier in Directory.GetFiles(Dossier, "lgtest_*"))
        {
            File.Delete(Fichier);
        }
        // Directory.Delete without recursion only removes empty folders, which the folder created
        // by the save test is.
        foreach (string Sous in Directory.GetDirectories(Dossier, "lgtest_*")) Directory.Delete(Sous);
    }

    static void Ecrire(string nom, string verinfo, params string[] textes)
    {
        // For example, Ecrire("x", "Software=A", "1==B") gives the lines <XML>, <verinfo>,
        // Software=A, </verinfo>, <TEXT>, 1==B, </TEXT>, </XML>.
        File.WriteAllText(Dossier + nom, "<XML>\n<verinfo>\n" + verinfo + "\n</verinfo>\n<TEXT>\n" + string.Join("\n", textes) + "\n</TEXT>\n</XML>\n");
    }

    T Ctl<T>(string nom)
    {
        // A misspelt field name makes GetField return null and the call throw; a wrong T throws on
        // the cast.
        return (T)typeof(Form1).GetField(nom, Prive).GetValue(form);
    }

    Grid Grille { get { return Ctl<Grid>("grdBase"); } }

    Cell Cellule(int row, int col)
    {
        return Grille.get_Cell(row, col);
    }

    IEnumerable<string> Colonne(int col)
    {
        // RowsCount is read once, when the sequence is built; the texts are read only when the
        // sequence is enumerated.
        return Enumerable.Range(0, Grille.RowsCount).Select(row => Cellule(row, col).Text);
    }

    // Répond aux fenêtres modales qui vont s'ouvrir, dans l'ordre, et garde leur message
    void Repondre(DialogResult resultat, string saisie = null)
    {
        reponses.Enqueue(new KeyValuePair<DialogResult, string>(resultat, saisie));
        // Only the first queued answer starts a timer; answers queued behind it are handled by
        // that same timer, one per dialog.
        if (reponses.Count > 1) return;
        System.Windows.Forms.Timer minuteur = new System.Windows.Forms.Timer { Interval = 200 };
        minuteur.Tick += delegate
        {
            // The timer ticks inside the modal dialog's message loop, because the test thread is
            // blocked in that dialog. On ticks before a dialog appears, nothing is open and the
            // answer waits.
            Form modale = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (modale == null) return;
            // If the dialog's class keeps its text in a private msgbox_text field, the text is
            // read from there; any other dialog gives its label texts joined by spaces.
            FieldInfo texte = modale.GetType().GetField("msgbox_text", Prive);
            messages.Add(texte != null ? (string)texte.GetValue(modale) : string.Join(" ", modale.Controls.OfType<Label>().Select(l => l.Text)));
            KeyValuePair<DialogResult, string> reponse = reponses.Dequeue();
            // Throws if an answer carries text but the dialog has no TextBox.
            if (reponse.Value != null) modale.Controls.OfType<TextBox>().First().Text = reponse.Value;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return that
            // value.
            modale.DialogResult = reponse.Key;
            if (reponses.Count == 0) minuteur.Stop();
        };
        minuteur.Start();
    }

    void Ouvrir(string reference, string traduction = null)
    {
        Ctl<ComboBox>("cboBase").SelectedItem = reference;
        // The translation is chosen after the reference, because cboSecond stays disabled until a
        // reference is loaded.
        if (traduction != null) Ctl<ComboBox>("cboSecond").SelectedItem = traduction;
    }

    [Fact]
    public void Demarrage_TextesFrancaisEtListesDesFichiersXml()
    {
        Assert.Equal("De :", Ctl<Label>("label1").Text);
        Assert.Equal("Textes", Ctl<TabPage>("tabPage1").Text);
        Assert.Equal("Quitter", Ctl<ToolStripMenuItem>("toolStripMenuItem3").Text);
        Assert.Contains("lgtest_ref.xml", Ctl<ComboBox>("cboBase").Items.Cast<string>());
        Assert.Contains("lgtest_tr.xml", Ctl<ComboBox>("cboSecond").Items.Cast<string>());
        Assert.False(Ctl<ComboBox>("cboSecond").Enabled);
        Assert.False(Ctl<Button>("btnSave").Enabled);
    }

    [Fact]
    public void Langue_AnglaisPuisFrancais()
    {
        Ctl<ToolStripMenuItem>("englishToolStripMenuItem").PerformClick();
        Assert.Equal("From:", Ctl<Label>("label1").Text);
        Assert.Equal("Save", Ctl<Button>("btnSave").Text);
        Ctl<ToolStripMenuItem>("francaisToolStripMenuItem").PerformClick();
        Assert.Equal("De :", Ctl<Label>("label1").Text);
        Assert.Equal("Enregistrer", Ctl<Button>("btnSave").Text);
    }

    [Fact]
    public void Quitter_TermineLaBoucleDuProgramme()
    {
        CloseReason raison = CloseReason.None;
        form.FormClosing += delegate(object sender, FormClosingEventArgs e) { raison = e.CloseReason; };
        System.Windows.Forms.Timer minuteur = new System.Windows.Forms.Timer { Interval = 100 };
        minuteur.Tick += delegate
        {
            minuteur.Stop();
            Ctl<ToolStripMenuItem>("toolStripMenuItem3").PerformClick();
            // Closes the form if the menu did not, so Application.Run returns and the test cannot
            // hang.
            if (!form.IsDisposed) form.Close();
        };
        minuteur.Start();
        Application.Run(form);
        // ApplicationExitCall shows that the menu item ends the program through Application.Exit,
        // not by closing only the form.
        Assert.Equal(CloseReason.ApplicationExitCall, raison);
    }

    [Fact]
    public void OuvrirReference_TriParNombreEtLigneBleuePourLIdManquant()
    {
        Ouvrir("lgtest_ref.xml");
        // Rows are sorted numerically: "10" comes after "9", where an ordinal sort would place it
        // after "1".
        Assert.Equal(Enumerable.Range(1, 10).Select(id => id.ToString()), Colonne(0));
        Assert.Equal(new[] { "Bonjour", "Quitter {//} Fermer", "Ouvrir", "", "Aide", "", "", "", "", "Fermer" }, Colonne(1));
        // Row 3 is id 4, which the reference lacks; row 2 is id 3, which it has.
        Assert.Equal(Color.DeepSkyBlue, Cellule(3, 1).BackColor);
        Assert.NotEqual(Color.DeepSkyBlue, Cellule(2, 1).BackColor);
        Assert.Equal("MonLogiciel", Ctl<TextBox>("txtSoft").Text);
        Assert.True(Ctl<ComboBox>("cboSecond").Enabled);
    }

    [Fact]
    public void OuvrirTraduction_RougeSiVideManquanteOuBalisesDifferentes_RefuseUnAutreLogiciel()
    {
        Ouvrir("lgtest_ref.xml", "lgtest_tr.xml");
        Assert.Equal(new[] { "Hello", "Quit", "Ouvrir", "Ancien {//} texte", "Aide", "", "", "", "", "Fermer", "Nouveau" }, Colonne(2));
        // Row 0 matches the reference. Row 1 lacks the reference's {//}, row 2 is empty and shows
        // the reference text instead, and row 3 has no reference line.
        Assert.Equal(new[] { Color.Black, Color.Red, Color.Red, Color.Red }, Enumerable.Range(0, 4).Select(row => Cellule(row, 2).ForeColor));
        // Row 10 holds id 12, which exists only in the translation, so its reference cell stays
        // null.
        Assert.Equal(new[] { "12", null }, new[] { Cellule(10, 0).Text, Cellule(10, 1).Text });
        Assert.Equal("Jean", Ctl<TextBox>("txtAuthor").Text);
        Assert.True(Ctl<Button>("btnSave").Enabled);

        Repondre(DialogResult.OK);
        Ouvrir("lgtest_ref.xml", "lgtest_autre.xml");
        Assert.Equal(new[] { "Ce fichier est celui du logiciel AutreLogiciel : il n'est pas chargé." }, messages);
        Assert.All(Colonne(2), Assert.Null);
    }

    [Fact]
    public void ModifierTraduction_ClicPuisSaisieEtEnregistrementSiOuiAvantDeChangerDeFichier()
    {
        // Pre-filled so the assertion proves that the click replaced it with the cell's text.
        Ctl<TextBox>("txtWord").Text = "avant";
        Ouvrir("lgtest_ref.xml", "lgtest_tr.xml");
        // Calls OnMouseDown directly, since the grid raises CellClick from there. y 2 is row 0 for
        // any row height; x 460 lands in column 2 given the column widths Form1 sets.
        typeof(Control).GetMethod("OnMouseDown", Prive).Invoke(Grille, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 460, 2, 0) });
        Assert.Equal("Hello", Ctl<TextBox>("txtWord").Text);
        Ctl<TextBox>("txtWord").Text = "Salut";
        // Typing in txtWord writes straight into the selected cell and resets its colour from red
        // to black.
        Assert.Equal("Salut", Cellule(0, 2).Text);
        Assert.Equal(Color.Black, Cellule(0, 2).ForeColor);

        // Two answers for two dialogs in a row: Yes to the save question, then OK to the saved
        // notice.
        Repondre(DialogResult.Yes);
        Repondre(DialogResult.OK);
        Ctl<ComboBox>("cboSecond").SelectedItem = "lgtest_ref.xml";
        Assert.Equal(new[] { "Enregistrer les modifications avant de charger lgtest_ref.xml ?", "Le fichier lgtest_tr.xml est enregistré." }, messages);
        Assert.Contains("1==Salut", File.ReadAllLines(Dossier + "lgtest_tr.xml"));
        Assert.Equal("Bonjour", Cellule(0, 2).Text);

        Ctl<TextBox>("txtWord").Text = "Coucou";
        // No discards "Coucou": reloading the translation shows the "Salut" saved earlier, and
        // only the question dialog appeared.
        Repondre(DialogResult.No);
        Ctl<ComboBox>("cboSecond").SelectedItem = "lgtest_tr.xml";
        Assert.Equal(3, messages.Count);
        Assert.Equal("Salut", Cellule(0, 2).Text);
    }

    [Fact]
    public void Enregistrer_LignesGardeesParLeFiltreEtNouveauNomEnXml()
    {
        Ouvrir("lgtest_ref.xml", "lgtest_tr.xml");
        Repondre(DialogResult.OK);
        Ctl<Button>("btnSave").PerformClick();
        string[] lignes = File.ReadAllLines(Dossier + "lgtest_tr.xml");
        Assert.Contains("AuthorName=Jean", lignes);
        Assert.Contains("Software=MonLogiciel", lignes);
        // After saving, the TEXT section holds exactly these two lines; the form's filter leaves
        // every other row out.
        Assert.Equal(new[] { "1==Hello", "4==Ancien {//} texte" }, lignes.SkipWhile(l => l != "<TEXT>").Skip(1).TakeWhile(l => l != "</TEXT>"));
        Assert.Equal(new[] { "Le fichier lgtest_tr.xml est enregistré." }, messages);

        Ouvrir("lgtest_ref.xml");
        ComboBox cboSecond = Ctl<ComboBox>("cboSecond");
        cboSecond.Text = "lgtest_nouveau";
        // The form enables Save on a key press in cboSecond once a new file name has been typed;
        // any key works.
        typeof(Control).GetMethod("OnKeyDown", Prive).Invoke(cboSecond, new object[] { new KeyEventArgs(Keys.U) });
        Assert.True(Ctl<Button>("btnSave").Enabled);
        Ctl<TextBox>("txtWord").Text = "Bonjour!";
        Repondre(DialogResult.OK);
        Ctl<Button>("btnSave").PerformClick();
        // The name was typed without an extension and is saved with .xml appended.
        Assert.Contains("1==Bonjour!", File.ReadAllLines(Dossier + "lgtest_nouveau.xml"));

        // Un dossier à ce nom empêche l'écriture : message d'erreur, la modification reste à enregistrer
        Directory.CreateDirectory(Dossier + "lgtest_dossier.xml");
        cboSecond.Text = "lgtest_dossier.xml";
        Ctl<TextBox>("txtWord").Text = "Bonjour?";
        Repondre(DialogResult.OK);
        Ctl<Button>("btnSave").PerformClick();
        Assert.Equal(3, messages.Count);
        Assert.Contains("lgtest_dossier.xml", messages[2]);
        Assert.NotEqual("Le fichier lgtest_dossier.xml est enregistré.", messages[2]);
        // A failed write leaves the modified flag set, so the change is still pending.
        Assert.True((bool)typeof(Form1).GetField("b_IsModified", Prive).GetValue(form));
    }

    [Fact]
    public void Rechercher_SurligneEnJauneEtCompte_AnnulerNeChangeRien()
    {
        Ouvrir("lgtest_ref.xml");
        ToolStripMenuItem rechercher = Ctl<ToolStripMenuItem>("toolStripMenuItem2");
        Repondre(DialogResult.OK, "ER");
        Repondre(DialogResult.OK);
        rechercher.PerformClick();
        Repondre(DialogResult.OK, "aide");
        Repondre(DialogResult.OK);
        rechercher.PerformClick();
        // "ER" matches "Quitter {//} Fermer" and "Fermer" without regard to case, and counts rows,
        // not occurrences. "aide" matches only "Aide".
        Assert.Equal(new[] { "Texte à rechercher :", "2 texte(s) trouvé(s).", "Texte à rechercher :", "1 texte(s) trouvé(s)." }, messages);
        // Only row 4 is yellow, so each new search clears the earlier highlights.
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 6).Where(row => Cellule(row, 1).BackColor == Color.Yellow));

        Repondre(DialogResult.Cancel);
        rechercher.PerformClick();
        // Cancel yields only the prompt, with no count message, and the highlight from the
        // previous search stays.
        Assert.Equal(5, messages.Count);
        Assert.Equal(Color.Yellow, Cellule(4, 1).BackColor);
    }

    [Fact]
    public void APropos_OuvreLaFenetreAvecNomEtVersion()
    {
        Ctl<ToolStripMenuItem>("toolStripMenuItem5").PerformClick();
        FormApropos apropos = Application.OpenForms.OfType<FormApropos>().Single();
        Assert.Equal("LangEditor 1.0.0", apropos.Controls.OfType<Label>().Single().Text);
        apropos.Close();
    }

    [Fact]
    public void Lien_LanceIExploreAvecLAdresseDuSite()
    {
        string dossier = Path.Combine(Path.GetTempPath(), "lgtest_" + Guid.NewGuid());
        Directory.CreateDirectory(dossier);
        // A fake IExplore script on PATH records the arguments it receives. Running it relies on
        // sh, chmod and ':' as the PATH separator.
        File.WriteAllText(dossier + "/IExplore", "#!/bin/sh\necho \"$@\" > " + dossier + "/adresse\n");
        Process.Start("chmod", "+x " + dossier + "/IExplore").WaitForExit();
        Environment.SetEnvironmentVariable("PATH", dossier + ":" + Environment.GetEnvironmentVariable("PATH"));
        LinkLabel lien = Ctl<LinkLabel>("linkLabel1");
        typeof(LinkLabel).GetMethod("OnLinkClicked", Prive).Invoke(lien, new object[] { new LinkLabelLinkClickedEventArgs(lien.Links[0]) });
        // Polls for the output for up to 5 seconds (50 tries of 100 ms), because the process runs
        // outside the test thread.
        for (int essai = 0; essai < 50 && !File.Exists(dossier + "/adresse"); essai++) Thread.Sleep(100);
        Assert.Equal("http://www.syvator.example/translation.php", File.ReadAllText(dossier + "/adresse").Trim());
    }
}
