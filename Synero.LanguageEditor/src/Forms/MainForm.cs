/*
 * A Windows Forms window that shows the word groups of WordGroupFactory as a tree and the words of
 * the selected group as a read-only grid, with one column per language in
 * LanguageFactory.Languages. The menu handlers open, save, import and export through
 * LanguageManager, edit words in dialogs built in code, or add languages, and most of them finish
 * with redraw. redraw rebuilds the tree, selects the same group again and refills the grid through
 * drawWords. Each tree node's Tag holds the full dotted group code ("" for the root), and each
 * grid row's first cell holds the word code; selectedGroup and selectedWord read the selection
 * back through these.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LORDATIA.Shared;
using Synero.LanguageEditor.Factories;
using Synero.LanguageEditor.Objects;

namespace Synero.LanguageEditor.Forms
{
    /// <summary>
    /// The language editor: the word groups of the open folder as a tree, the words of the chosen
    /// group with one column a language. Started from the IDE (true), it can load the open
    /// project's objects and titles.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Set once by the constructor. Together with a non-null ProjectManager.CurrentProject, it
        /// decides in redraw whether "Load from project" is enabled.
        /// </summary>
        private readonly bool m_fromProject;

        public MainForm(bool fromProject)
        {
            m_fromProject = fromProject;
            InitializeComponent();
            LanguageManager.Init();
            // Languages returns the shared static list itself, so this empties it and the first
            // grid shows only the Code column.
            LanguageFactory.Languages.Clear();
            // Must follow InitializeComponent, because redraw uses tvGroups, dgvWords and the menu
            // items.
            redraw();
        }

        private string selectedGroup
        {
            // With no selection this gives "", the same value as the root node's Tag, so both mean
            // the whole language.
            get { return tvGroups.SelectedNode == null ? "" : (string)tvGroups.SelectedNode.Tag; }
        }

        private WordTranslation selectedWord
        {
            // Looks the word up by the code in the first cell of the current row. It is null when
            // no row is current, for example in an empty grid.
            get { return dgvWords.CurrentRow == null ? null : WordTranslationFactory.GetWord((string)dgvWords.CurrentRow.Cells[0].Value); }
        }

        private void redraw()
        {
            // Read before Nodes.Clear, which drops the selection. The same group is selected again
            // afterwards, or the root if that group no longer exists, for example after
            // DeleteGroup.
            string group = selectedGroup;
            tvGroups.Nodes.Clear();
            var root = new TreeNode("language") { Tag = "" };
            var nodes = new Dictionary<string, TreeNode> { { "", root } };
            foreach (string code in WordGroupFactory.Groups)
            {
                var node = new TreeNode(WordGroupFactory.GetGroupName(code)) { Tag = code };
                // The parent lookup throws KeyNotFoundException unless the parent node was made
                // first. This relies on the set holding every group's parents (as AddGroup and
                // Init(list) keep it) and on a code sorting before its longer extensions, e.g.
                // "menu" before "menu.file".
                nodes[WordGroupFactory.GetGroupParentCode(code)].Nodes.Add(node);
                nodes[code] = node;
            }
            tvGroups.Nodes.Add(root);
            tvGroups.SelectedNode = nodes.ContainsKey(group) ? nodes[group] : root;
            tvGroups.SelectedNode.Expand();
            drawWords();
            // Rechecked on each redraw, so the item follows the current project.
            tsmiLoadFromProject.Enabled = m_fromProject && ProjectManager.CurrentProject != null;
        }

        private void drawWords()
        {
            dgvWords.Rows.Clear();
            // Columns are rebuilt every time so that a language added since the last draw gets its
            // column, in LanguageFactory.Languages order.
            dgvWords.Columns.Clear();
            dgvWords.Columns.Add("code", "Code");
            foreach (Language language in LanguageFactory.Languages)
                dgvWords.Columns.Add(language.Name, language.GetFullName);
            foreach (WordTranslation word in WordTranslationFactory.GetWords(selectedGroup).Values.OrderBy(w => w.Code))
            {
                // One value per language in column order, with "" where a word lacks that
                // language. For example, with languages en and ru and a word known only in en, the
                // row is [code, en text, ""].
                dgvWords.Rows.Add(new object[] { word.Code }.Concat(LanguageFactory.Languages.Select(l =>
                    word.Translations.ContainsKey(l.Name) ? word.Translations[l.Name] : "")).ToArray());
            }
        }

        /// <summary>
        /// A dialog with the code and one text box a language; null when cancelled.
        /// </summary>
        private WordTranslation editWord(string code, WordTranslation word)
        {
            // Builds a dialog with a Code row and one row per language. It returns a new
            // WordTranslation with the trimmed code and every language's text, empty texts
            // included, or null when the dialog ends other than with OK.
            using (var form = new Form { Text = word == null ? "Add word" : "Edit word", Width = 500, FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterParent })
            {
                var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                // Read-only when editing, so an edit keeps its code and addWord(..., false)
                // receives the same code. When adding, the box starts with the group prefix from
                // tsmiAddWord_Click.
                var txtCode = new TextBox { Text = code, Dock = DockStyle.Fill, ReadOnly = word != null };
                table.Controls.Add(new Label { Text = "Code", AutoSize = true });
                table.Controls.Add(txtCode);
                var boxes = new Dictionary<string, TextBox>();
                foreach (Language language in LanguageFactory.Languages)
                {
                    boxes[language.Name] = new TextBox { Dock = DockStyle.Fill, Text = word != null && word.Translations.ContainsKey(language.Name) ? word.Translations[language.Name] : "" };
                    table.Controls.Add(new Label { Text = language.GetFullName, AutoSize = true });
                    table.Controls.Add(boxes[language.Name]);
                }
                // Its DialogResult closes the dialog with OK. Closing the window any other way
                // gives null from editWord.
                var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
                table.Controls.Add(btnOK);
                form.AcceptButton = btnOK;
                form.Controls.Add(table);
                // Grows with the language count: 110 plus 28 per language, e.g. two languages give
                // 166 pixels.
                form.Height = 110 + 28 * boxes.Count;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return null;
                // Only the code is trimmed; translations are kept exactly as typed.
                var result = new WordTranslation { Code = txtCode.Text.Trim() };
                foreach (var box in boxes)
                    result.Translations.Add(box.Key, box.Value.Text);
                return result;
            }
        }

        private void addWord(WordTranslation word, bool isNew)
        {
            // isNew is true from Add word and false from Edit word.
            EWordErrors error = WordTranslationFactory.AddWord(word, isNew);
            if (error != EWordErrors.None)
                MessageBox.Show(WordTranslationFactory.GetErrorText(error), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Redraws even after an error, so the view shows the factories' current state either
            // way.
            redraw();
        }

        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = "Folder of language files" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    LanguageManager.Load(dialog.SelectedPath);
                    Text = "Synero Language Editor: " + dialog.SelectedPath;
                    redraw();
                }
            }
        }

        private void tsmiSave_Click(object sender, EventArgs e)
        {
            // A false result from LanguageManager.Save() does not show an error; it opens the
            // Save-to-folder dialog instead.
            if (!LanguageManager.Save())
                tsmiSaveAs_Click(sender, e);
        }

        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = "Save the language files to" })
            {
                // The && stops the save from running when the folder dialog is cancelled.
                if (dialog.ShowDialog(this) == DialogResult.OK && !LanguageManager.Save(dialog.SelectedPath))
                    MessageBox.Show("Couldn't save every language file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsmiImportCSV_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    LanguageManager.Load(dialog.FileName, LanguageEditorConstants.CSVDelimiter);
                    redraw();
                }
            }
        }

        private void tsmiExportCSV_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && !LanguageManager.SaveCSV(dialog.FileName))
                    MessageBox.Show("Couldn't export the words!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsmiAddWord_Click(object sender, EventArgs e)
        {
            // For the selected group "menu.file" the code box starts as "menu.file."; for the root
            // group it starts empty.
            WordTranslation word = editWord(selectedGroup == "" ? "" : selectedGroup + ".", null);
            if (word != null)
                addWord(word, true);
        }

        private void tsmiEditWord_Click(object sender, EventArgs e)
        {
            WordTranslation current = selectedWord;
            // Does nothing when no row is current. The grid's double-click also comes here.
            WordTranslation word = current == null ? null : editWord(current.Code, current);
            if (word != null)
                addWord(word, false);
        }

        private void tsmiDeleteWord_Click(object sender, EventArgs e)
        {
            WordTranslation word = selectedWord;
            if (word != null && MessageBox.Show("Delete " + word.Code + "?", "Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                WordTranslationFactory.DeleteWord(word);
                redraw();
            }
        }

        private void tsmiAddLanguage_Click(object sender, EventArgs e)
        {
            using (var form = new Form { Text = "Add language", Width = 320, Height = 130, FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterParent })
            {
                var txtName = new TextBox { Left = 10, Top = 10, Width = 120 };
                var cmbEncoding = new ComboBox { Left = 140, Top = 10, Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
                // Only these two encodings are offered. With index 0 preselected, SelectedItem is
                // always set, so the cast and GetEncoding below receive a name.
                cmbEncoding.Items.AddRange(new object[] { "utf-8", "windows-1251" });
                cmbEncoding.SelectedIndex = 0;
                var btnOK = new Button { Text = "OK", Left = 215, Top = 45, DialogResult = DialogResult.OK };
                form.Controls.AddRange(new Control[] { txtName, cmbEncoding, btnOK });
                form.AcceptButton = btnOK;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                Encoding encoding = Encoding.GetEncoding((string)cmbEncoding.SelectedItem);
                // Reuses the LanguageManager entry whose name and encoding WebName both match, as
                // LanguageFactory.Init does; otherwise it makes a new Language.
                var language = LanguageManager.Languages.FirstOrDefault(l => l.Name == txtName.Text && l.Encoding.WebName == encoding.WebName)
                               ?? new Language { Name = txtName.Text, Encoding = encoding };
                // Rejects names outside ^[A-Za-z_]+$, e.g. "en-US" or an empty box. AddLanguage
                // then silently skips a name already in the list, even one with another encoding.
                if (LanguageFactory.Validate(language))
                    LanguageFactory.AddLanguage(language);
                else
                    MessageBox.Show("The language name is invalid!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                redraw();
            }
        }

        private void tsmiLoadFromProject_Click(object sender, EventArgs e)
        {
            using (var form = new LoadFromProjectForm { ObjectNames = LanguageManager.Preload(ProjectManager.CurrentProject) })
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen language is added first, so the later load and the new grid
                    // column can use it.
                    Language language = form.GetLanguage();
                    LanguageFactory.AddLanguage(language);
                    LanguageManager.LoadObjects(form.GetObjects());
                    LanguageManager.Load(ProjectManager.CurrentProject, language);
                    // Rebuilds the groups from every word code's dotted prefixes. For example,
                    // "menu.file.open" adds "menu.file" and "menu", so groups of newly loaded
                    // words appear in the tree.
                    WordGroupFactory.Init(WordTranslationFactory.GetWords(null).Keys.ToList());
                    redraw();
                }
            }
        }

        private void tvGroups_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only the grid is refilled; the tree and its expansion stay as they are.
            drawWords();
        }

        #region Windows Form Designer generated code

        private MenuStrip msMain;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiOpen;
        private ToolStripMenuItem tsmiSave;
        private ToolStripMenuItem tsmiSaveAs;
        private ToolStripMenuItem tsmiImportCSV;
        private ToolStripMenuItem tsmiExportCSV;
        private ToolStripMenuItem tsmiWords;
        private ToolStripMenuItem tsmiAddWord;
        private ToolStripMenuItem tsmiEditWord;
        private ToolStripMenuItem tsmiDeleteWord;
        private ToolStripMenuItem tsmiAddLanguage;
        private ToolStripMenuItem tsmiLoadFromProject;
        private SplitContainer splitContainer1;
        private TreeView tvGroups;
        private DataGridView dgvWords;

        /// <summary>
        /// The grid is read-only, with full-row selection and no adding or deleting of rows, so all
        /// changes go through the menu dialogs. A cell double-click reuses the Edit word handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem("File");
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem("Open folder...", null, this.tsmiOpen_Click);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem("Save", null, this.tsmiSave_Click);
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem("Save to folder...", null, this.tsmiSaveAs_Click);
            this.tsmiImportCSV = new System.Windows.Forms.ToolStripMenuItem("Import CSV...", null, this.tsmiImportCSV_Click);
            this.tsmiExportCSV = new System.Windows.Forms.ToolStripMenuItem("Export CSV...", null, this.tsmiExportCSV_Click);
            this.tsmiWords = new System.Windows.Forms.ToolStripMenuItem("Words");
            this.tsmiAddWord = new System.Windows.Forms.ToolStripMenuItem("Add word...", null, this.tsmiAddWord_Click);
            this.tsmiEditWord = new System.Windows.Forms.ToolStripMenuItem("Edit word...", null, this.tsmiEditWord_Click);
            this.tsmiDeleteWord = new System.Windows.Forms.ToolStripMenuItem("Delete word", null, this.tsmiDeleteWord_Click);
            this.tsmiAddLanguage = new System.Windows.Forms.ToolStripMenuItem("Add language...", null, this.tsmiAddLanguage_Click);
            this.tsmiLoadFromProject = new System.Windows.Forms.ToolStripMenuItem("Load from project...", null, this.tsmiLoadFromProject_Click);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvGroups = new System.Windows.Forms.TreeView();
            this.dgvWords = new System.Windows.Forms.DataGridView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpen, this.tsmiSave, this.tsmiSaveAs, this.tsmiImportCSV, this.tsmiExportCSV});
            this.tsmiWords.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddWord, this.tsmiEditWord, this.tsmiDeleteWord, this.tsmiAddLanguage, this.tsmiLoadFromProject});
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsmiFile, this.tsmiWords });
            this.msMain.Name = "msMain";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tvGroups);
            this.splitContainer1.Panel2.Controls.Add(this.dgvWords);
            this.splitContainer1.Size = new System.Drawing.Size(900, 540);
            this.splitContainer1.SplitterDistance = 220;
            // 
            // tvGroups
            // 
            this.tvGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvGroups.HideSelection = false;
            this.tvGroups.Name = "tvGroups";
            this.tvGroups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvGroups_AfterSelect);
            // 
            // dgvWords
            // 
            this.dgvWords.AllowUserToAddRows = false;
            this.dgvWords.AllowUserToDeleteRows = false;
            this.dgvWords.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWords.Name = "dgvWords";
            this.dgvWords.ReadOnly = true;
            this.dgvWords.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvWords.CellDoubleClick += (s, e) => this.tsmiEditWord_Click(s, e);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 564);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synero Language Editor";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
