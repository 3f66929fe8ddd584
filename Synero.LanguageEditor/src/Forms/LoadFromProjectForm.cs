using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Synero.LanguageEditor.MorpherService;
using LORDATIA.Shared.Helpers;
using Synero.LanguageEditor.Objects;
using Synero.LanguageEditor.Factories;

namespace Synero.LanguageEditor.Forms
{
    public class LoadFromProjectForm : Form
    {
        /// <summary>
        /// Row tag that marks rows already filled by the non-Russian copy, so pressing Decline
        /// again keeps the user's later edits.
        /// </summary>
        private const string ROW_TAG_EDITED = "Edited";

        private IContainer components;
        private DataGridView dgvWords;
        private Button btnLoadDeclination;
        private ComboBox cmbLanguage;
        private Label lblLanguageCode;
        private Button btnOk;
        private Button btnCancel;
        private DataGridViewTextBoxColumn chObjectName;
        private DataGridViewTextBoxColumn chSingle;
        private DataGridViewTextBoxColumn chPlural;
        private DataGridViewTextBoxColumn chGenitivePlural;
        private DataGridViewTextBoxColumn chGenitive;
        private DataGridViewTextBoxColumn chAccusative;
        private DataGridViewCheckBoxColumn chRegenerate;

        public LoadFromProjectForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvWords = new DataGridView();
            this.btnLoadDeclination = new Button();
            this.cmbLanguage = new ComboBox();
            this.lblLanguageCode = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.chObjectName = new DataGridViewTextBoxColumn();
            this.chSingle = new DataGridViewTextBoxColumn();
            this.chPlural = new DataGridViewTextBoxColumn();
            this.chGenitivePlural = new DataGridViewTextBoxColumn();
            this.chGenitive = new DataGridViewTextBoxColumn();
            this.chAccusative = new DataGridViewTextBoxColumn();
            this.chRegenerate = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize)this.dgvWords).BeginInit();
            this.SuspendLayout();
            // 
            // dgvWords
            // 
            this.dgvWords.AllowUserToAddRows = false;
            this.dgvWords.AllowUserToResizeRows = false;
            this.dgvWords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvWords.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWords.Columns.AddRange(new DataGridViewColumn[] {
                this.chObjectName,
                this.chSingle,
                this.chPlural,
                this.chGenitivePlural,
                this.chGenitive,
                this.chAccusative,
                this.chRegenerate });
            this.dgvWords.Location = new Point(12, 16);
            this.dgvWords.Name = "dgvWords";
            this.dgvWords.Size = new Size(693, 391);
            this.dgvWords.TabIndex = 0;
            // 
            // btnLoadDeclination
            // 
            this.btnLoadDeclination.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnLoadDeclination.Location = new Point(605, 415);
            this.btnLoadDeclination.Name = "btnLoadDeclination";
            this.btnLoadDeclination.Size = new Size(98, 22);
            this.btnLoadDeclination.TabIndex = 1;
            this.btnLoadDeclination.Text = "Decline";
            this.btnLoadDeclination.UseVisualStyleBackColor = true;
            this.btnLoadDeclination.Click += new EventHandler(this.btnLoadDeclination_Click);
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new Point(98, 417);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new Size(501, 21);
            this.cmbLanguage.TabIndex = 3;
            this.cmbLanguage.SelectedIndexChanged += new EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // lblLanguageCode
            // 
            this.lblLanguageCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblLanguageCode.AutoSize = true;
            this.lblLanguageCode.Location = new Point(10, 420);
            this.lblLanguageCode.Name = "lblLanguageCode";
            this.lblLanguageCode.Size = new Size(82, 13);
            this.lblLanguageCode.TabIndex = 4;
            this.lblLanguageCode.Text = "Language code";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(605, 444);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(98, 22);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(496, 444);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(103, 22);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // chObjectName
            // 
            this.chObjectName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.chObjectName.HeaderText = "Object name";
            this.chObjectName.Name = "chObjectName";
            this.chObjectName.ReadOnly = true;
            this.chObjectName.Width = 92;
            // 
            // chSingle
            // 
            this.chSingle.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.chSingle.HeaderText = "Single";
            this.chSingle.Name = "chSingle";
            this.chSingle.Width = 61;
            // 
            // chPlural
            // 
            this.chPlural.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.chPlural.HeaderText = "Plural";
            this.chPlural.Name = "chPlural";
            this.chPlural.Width = 58;
            // 
            // chGenitivePlural
            // 
            this.chGenitivePlural.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.chGenitivePlural.HeaderText = "Genitive Plural (List)";
            this.chGenitivePlural.Name = "chGenitivePlural";
            this.chGenitivePlural.Width = 95;
            // 
            // chGenitive
            // 
            this.chGenitive.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.chGenitive.HeaderText = "Genitive (Add, Update)";
            this.chGenitive.Name = "chGenitive";
            this.chGenitive.Width = 128;
            // 
            // chAccusative
            // 
            this.chAccusative.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.chAccusative.HeaderText = "Accusative (Delete)";
            this.chAccusative.Name = "chAccusative";
            this.chAccusative.Width = 115;
            // 
            // chRegenerate
            // 
            this.chRegenerate.HeaderText = "Regenerate headers";
            this.chRegenerate.Name = "chRegenerate";
            // 
            // LoadFromProjectForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(717, 478);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblLanguageCode);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.btnLoadDeclination);
            this.Controls.Add(this.dgvWords);
            this.Name = "LoadFromProjectForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Loading translations form project";
            this.Load += new EventHandler(this.LoadFromProjectForm_Load);
            ((ISupportInitialize)this.dgvWords).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public List<string> ObjectNames { get; set; }

        private void LoadFromProjectForm_Load(object sender, EventArgs e)
        {
            Language selectedLanguage = LanguageManager.SelectedLanguage;
            cmbLanguage.DataSource = LanguageManager.Languages;
            cmbLanguage.DisplayMember = "GetFullName";

            // Restores the language chosen last time only if it is one of the listed instances;
            // otherwise the combo keeps its default first item.
            if (selectedLanguage != null && cmbLanguage.Items.Contains(selectedLanguage))
            {
                cmbLanguage.SelectedItem = selectedLanguage;
            }
            LoadLanguage((Language)cmbLanguage.SelectedItem);
        }

        /// <summary>
        /// Rebuilds the grid for the language: one row per object name, columns in the same order
        /// as the codes array below.
        /// </summary>
        private void LoadLanguage(Language language)
        {
            dgvWords.Rows.Clear();
            if (ObjectNames == null)
                return;

            foreach (var objectName in ObjectNames)
            {
                // load values from words
                object[] rowValues = new object[] { objectName, null, null, null, null, null, false };
                var codes = new[] { 
                    string.Format(LanguageEditorConstants.SingleObjectString, objectName),
                    string.Format(LanguageEditorConstants.PluralObjectString, objectName),
                    string.Format(LanguageEditorConstants.PluralGenitiveObjectString, objectName),
                    string.Format(LanguageEditorConstants.SingleGenitiveObjectString, objectName),
                    string.Format(LanguageEditorConstants.SingleAccusativeObjectString, objectName) };
                for (int i = 0; i < codes.Length; i++)
                {
                    WordTranslation word = WordTranslationFactory.GetWord(codes[i]);
                    if (word != null && word.Translations.ContainsKey(language.Name))
                    {
                        // Code index i maps to grid column i + 1, since column 0 holds the object
                        // name.
                        rowValues[i + 1] = word.Translations[language.Name];
                    }
                    else
                    {
                        // Any missing form pre-ticks "Regenerate headers", so objects new to this
                        // language get derived titles by default.
                        rowValues[chRegenerate.Index] = true;
                    }
                }
                dgvWords.Rows.Add(rowValues);
            }
        }

        public Language GetLanguage()
        {
            return (Language)cmbLanguage.SelectedItem;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (LanguageFactory.Validate(GetLanguage()))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("The language name is invalid!", "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The button is disabled while running so a second click cannot start another pass during
        /// the up-to-30-second service calls.
        /// </summary>
        private void btnLoadDeclination_Click(object sender, EventArgs e)
        {
            btnLoadDeclination.Enabled = false;
            Language language = (Language)cmbLanguage.SelectedItem;
            // Both "ru" entries and "ru_u" go to the declension service; every other language
            // copies the base forms.
            if ("ru_u".Equals(language.Name) || "ru".Equals(language.Name))
            {
                // russian language
                MorpherService.Morpher morpher = null;

                try
                {
                    morpher = new MorpherService.Morpher();
                    // Timeout is in milliseconds, so 30000 is 30 seconds per call.
                    morpher.Timeout = 30000;
                }
                catch (Exception)
                {
                    // After this message morpher stays null, and every row then falls through to
                    // the tooltip branch below.
                    MessageBox.Show("Declination service was not loaded!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
          
                foreach (DataGridViewRow row in dgvWords.Rows)
                {
                    // Rows need both single and plural to be declined; existing genitive and
                    // accusative values are never overwritten here.
                    if (row.Cells["chSingle"].Value != null && row.Cells["chPlural"].Value != null && morpher != null)
                    {
                        string[] singleForms, pluralForms;

                        try
                        {
                            // Index 0 of the returned forms fills the genitive columns and index 2
                            // the accusative, for singular and plural alike.
                            singleForms = morpher.GetForms(row.Cells["chSingle"].Value.ToString());
                            pluralForms = morpher.GetForms(row.Cells["chPlural"].Value.ToString());
                            if (row.Cells["chGenitivePlural"].Value == null)
                                row.Cells["chGenitivePlural"].Value = pluralForms[0];
                            if (row.Cells["chGenitive"].Value == null)
                                row.Cells["chGenitive"].Value = singleForms[0];
                            if (row.Cells["chAccusative"].Value == null)
                                row.Cells["chAccusative"].Value = singleForms[2];
                        }
                        catch (Exception)
                        {
                            row.Cells["chObjectName"].ToolTipText = @"Unable to declinate object translation.";
                        }
                    }
                    else
                    {
                        // Set here and when the service call throws, so a row left empty says why.
                        row.Cells["chObjectName"].ToolTipText = @"Unable to declinate object translation.";
                    }

                }
            }
            else
            {
                foreach (DataGridViewRow row in dgvWords.Rows)
                {
                    // Unlike the Russian branch this overwrites filled cells, but only once per
                    // row, guarded by the edited tag.
                    if (row.Cells["chSingle"].Value != null && row.Cells["chPlural"].Value != null && !ROW_TAG_EDITED.Equals(row.Tag))
                    {
                        row.Cells["chGenitivePlural"].Value = row.Cells["chPlural"].Value;
                        row.Cells["chGenitive"].Value = row.Cells["chSingle"].Value;
                        row.Cells["chAccusative"].Value = row.Cells["chSingle"].Value;
                        row.Tag = ROW_TAG_EDITED;
                    }
                }
            }
            btnLoadDeclination.Enabled = true;
        }

        /// <summary>
        /// Builds one WordTranslation per non-empty cell for the selected language; empty cells
        /// produce no entry, so existing values for them stay untouched.
        /// </summary>
        public List<WordTranslation> GetObjects()
        {
            List<WordTranslation> objects = new List<WordTranslation>();
            Language language = (Language)cmbLanguage.SelectedItem;

            foreach (DataGridViewRow row in dgvWords.Rows)
            {
                // Object name is always set by LoadLanguage and is read-only, so it is never null
                // here.
                string objectName = row.Cells["chObjectName"].Value.ToString();

                if (row.Cells["chSingle"].Value != null)
                {
                    WordTranslation word = new WordTranslation();
                    word.Code = string.Format(LanguageEditorConstants.SingleObjectString, objectName);
                    word.Translations.Add(language.Name, row.Cells["chSingle"].Value.ToString());
                    objects.Add(word);
                }

                if (row.Cells["chPlural"].Value != null)
                {
                    WordTranslation word = new WordTranslation();
                    word.Code = string.Format(LanguageEditorConstants.PluralObjectString, objectName);
                    word.Translations.Add(language.Name, row.Cells["chPlural"].Value.ToString());
                    objects.Add(word);
                }

                if (row.Cells["chGenitivePlural"].Value != null)
                {
                    WordTranslation word = new WordTranslation();
                    word.Code = string.Format(LanguageEditorConstants.PluralGenitiveObjectString, objectName);
                    word.Translations.Add(language.Name, row.Cells["chGenitivePlural"].Value.ToString());
                    objects.Add(word);
                }

                if (row.Cells["chGenitive"].Value != null)
                {
                    WordTranslation word = new WordTranslation();
                    word.Code = string.Format( LanguageEditorConstants.SingleGenitiveObjectString, objectName);
                    word.Translations.Add(language.Name, row.Cells["chGenitive"].Value.ToString());
                    objects.Add(word);
                }

                if (row.Cells["chAccusative"].Value != null)
                {
                    WordTranslation word = new WordTranslation();
                    word.Code = string.Format(LanguageEditorConstants.SingleAccusativeObjectString, objectName);
                    word.Translations.Add(language.Name, row.Cells["chAccusative"].Value.ToString());
                    objects.Add(word);
                }

                // The regenerate cell is always initialised to a bool in LoadLanguage, so this
                // cast does not see null.
                if ((bool)row.Cells["chRegenerate"].Value)
                {
                    // Russian templates use the declined cells as given, e.g. accusative "заказ"
                    // gives "Вы действительно хотите удалить заказ?".
                    if ("ru_u".Equals(language.Name) || "ru".Equals(language.Name))
                    {
                        if (row.Cells["chAccusative"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.DeleteString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.DeleteRusStringValue, row.Cells["chAccusative"].Value));
                            objects.Add(word);
                        }
                        if (row.Cells["chPlural"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.HeaderString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.HeaderRusStringValue, row.Cells["chPlural"].Value));
                            objects.Add(word);
                        }
                        if (row.Cells["chGenitivePlural"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.ListTitleString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.ListTitleRusStringValue, row.Cells["chGenitivePlural"].Value));
                            objects.Add(word);
                        }
                        if (row.Cells["chGenitive"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.AddTitleString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.AddTitleRusStringValue, row.Cells["chGenitive"].Value));
                            objects.Add(word);
                        }
                        if (row.Cells["chGenitive"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.EditTitleString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.EditTitleRusStringValue, row.Cells["chGenitive"].Value));
                            objects.Add(word);
                        }
                    }
                    else
                    {
                        if (row.Cells["chAccusative"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.DeleteString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.DeleteEngStringValue, row.Cells["chAccusative"].Value));
                            objects.Add(word);
                        }
                        if (row.Cells["chPlural"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.HeaderString, objectName);
                            // Only the English-style header capitalises its first letter, e.g.
                            // plural "orders" gives "Orders".
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.HeaderEngStringValue, row.Cells["chPlural"].Value.ToString().UcFirst()));
                            objects.Add(word);
                        }
                        if (row.Cells["chGenitivePlural"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.ListTitleString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.ListTitleEngStringValue, row.Cells["chGenitivePlural"].Value));
                            objects.Add(word);
                        }
                        if (row.Cells["chGenitive"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.AddTitleString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.AddTitleEngStringValue, row.Cells["chGenitive"].Value));
                            objects.Add(word);
                        }
                        if (row.Cells["chGenitive"].Value != null)
                        {
                            WordTranslation word = new WordTranslation();
                            word.Code = string.Format(LanguageEditorConstants.EditTitleString, objectName);
                            word.Translations.Add(language.Name, string.Format(LanguageEditorConstants.EditTitleEngStringValue, row.Cells["chGenitive"].Value));
                            objects.Add(word);
                        }
                    }
                }
            }

            return objects;
        }

        /// <summary>
        /// The grid is reloaded first, so switching language discards unsaved edits in the grid;
        /// the choice is then remembered for the next time the form opens.
        /// </summary>
        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadLanguage((Language)cmbLanguage.SelectedItem);
            LanguageManager.SelectedLanguage = (Language)cmbLanguage.SelectedItem;
        }
    }
}
