/*
 * Lets the user create, delete, copy or rename a project folder under a root directory taken from
 * the parent settings window. The constructor reads the root path and current project name once
 * from named text boxes inside the parent's gBoxProjectInfo group, and later edits in the parent
 * are not seen. Each button handler rejects an empty or placeholder name, then checks the root
 * and, for copy and rename, the current project and its folder. It then acts on root\name and
 * closes. Create and rename write the new name back to the parent; delete clears it only when the
 * current project is deleted.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winProjectName : System.Windows.Forms.Form
    {
        /// <summary>
        /// The parent's controls are looked up by string name, so renaming gBoxProjectInfo,
        /// txtRootPathInput or itxtProjectNameInput there makes the indexer return null and these
        /// lookups throw.
        /// </summary>
        private ucDefaultStepStyleWindow parentForm;
        /// <summary>
        /// Trimmed at construction; an empty string means the parent has no value, and every
        /// handler tests for that.
        /// </summary>
        private String m_parentHomePath = "";
        private String m_parentProjName = "";

        public winProjectName(ucDefaultStepStyleWindow defWindow)
        {
            InitializeComponent();

            this.parentForm = defWindow;
            this.m_parentHomePath = this.parentForm.Controls["gBoxProjectInfo"].Controls["txtRootPathInput"].Text.Trim();
            this.m_parentProjName = this.parentForm.Controls["gBoxProjectInfo"].Controls["itxtProjectNameInput"].Text.Trim();
        }

        private void winProjectName_Load(object sender, EventArgs e)
        {
            // Reads the parent's box again instead of using m_parentProjName; both come from the
            // same trimmed text.
            String parentProjName = this.parentForm.Controls["gBoxProjectInfo"].Controls["itxtProjectNameInput"].Text.Trim();
            if ("" != parentProjName)
            {
                this.itxtProjectName.Text = parentProjName;
            }
            else
            {
                // Placeholder text; every handler treats this exact value like an empty name, so a
                // project literally named ProjectName cannot be managed from this dialog.
                this.itxtProjectName.Text = "ProjectName";
            }
            // These localized captions replace the fixed captions set in InitializeComponent.
            this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectName);
            btnCreateProjectName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Create);
            btnDeleteProjectName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Delete);
            btnCopyProjectName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Copy);
            btnRenameProjectName.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Modify);
        }

        /// <summary>
        /// Copies only the files directly inside srcPath, overwriting existing ones; desPath must
        /// already exist. Each target is made by swapping the source folder prefix, e.g.
        /// C:\Root\A\x.txt with src C:\Root\A and dest C:\Root\B becomes C:\Root\B\x.txt.
        /// </summary>
        private void copyFile(DirectoryInfo srcPath, string desPath)
        {
            String sDirName = srcPath.FullName;
            foreach (FileInfo sFile in srcPath.GetFiles())
            {
                String fileName = sFile.FullName.Replace(sDirName, desPath);
                sFile.CopyTo(fileName, true);
            }
        }

        /// <summary>
        /// Copies a folder tree depth first: it creates dPath, copies its files, then for each
        /// subfolder creates the matching target folder and recurses, so every level exists before
        /// its files are copied into it.
        /// </summary>
        private void copyDirectory(string sPath, string dPath)
        {
            //创建文件夹
            String[] directionName = Directory.GetDirectories(sPath);
            // Must run before copyFile, because FileInfo.CopyTo fails when the target folder is
            // missing.
            if (!Directory.Exists(dPath))
            {
                Directory.CreateDirectory(dPath);
            }

            DirectoryInfo sDir = new DirectoryInfo(sPath);
            DirectoryInfo[] allDir = sDir.GetDirectories();

            copyFile(sDir, dPath);

            if (allDir.Length != 0)
            {
                foreach (DirectoryInfo subDir in allDir)
                {
                    string sDirName = subDir.FullName;
                    // Maps a subfolder to its target by prefix replacement, e.g. C:\Root\A\img
                    // with sPath C:\Root\A and dPath C:\Root\B gives C:\Root\B\img.
                    String fileName = sDirName.Replace(sDir.FullName, dPath);
                    if (!Directory.Exists(fileName))
                    {
                        Directory.CreateDirectory(fileName);
                    }
                    copyFile(subDir, fileName);
                    copyDirectory(sDirName,fileName);
                }
            }
        }

        private void btnCreateProjectName_Click(object sender, EventArgs e)
        {
            String tmpProjName = this.itxtProjectName.Text.Trim();
            // A bad name returns with the dialog still open so the user can correct it; a missing
            // root below closes the dialog, since nothing can be done without one.
            if ("ProjectName" == tmpProjName || "" == tmpProjName)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsInputProject), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            if ("" == this.m_parentHomePath)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsSetRootPath), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            // For root C:\Root and name Demo this is C:\Root\Demo.
            String newProjPath = this.m_parentHomePath + "\\" + tmpProjName;
            // An existing folder counts as a duplicate name; the dialog stays open for a different
            // name.
            if (Directory.Exists(newProjPath))
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectNameRepeat), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            Directory.CreateDirectory(newProjPath);

            // Passes the created name back so the parent now points at the new folder.
            this.parentForm.Controls["gBoxProjectInfo"].Controls["itxtProjectNameInput"].Text = tmpProjName; 
            
            this.Close();
        }

        private void btnDeleteProjectName_Click(object sender, EventArgs e)
        {
            String tmpProjName = this.itxtProjectName.Text.Trim();
            if ("ProjectName" == tmpProjName || "" == tmpProjName)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsInputProject), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            if ("" == this.m_parentHomePath)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsSetRootPath), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            String newProjPath = this.m_parentHomePath + "\\" + tmpProjName;
            // Deletes the typed project's folder and all its contents without asking. A missing
            // folder is skipped silently and the dialog still closes.
            if (Directory.Exists(newProjPath))
            {
                Directory.Delete(newProjPath,true);
            }

            // Case-insensitive comparison, matching Windows paths, against the name captured at
            // construction, so the parent is cleared only when its own project was removed.
            if (String.Equals(tmpProjName, this.m_parentProjName, StringComparison.OrdinalIgnoreCase))
            {
                this.parentForm.Controls["gBoxProjectInfo"].Controls["itxtProjectNameInput"].Text = ""; 
            }

            this.Close();
        }

        private void btnCopyProjectName_Click(object sender, EventArgs e)
        {
            String tmpProjName = this.itxtProjectName.Text.Trim();
            if ("ProjectName" == tmpProjName || "" == tmpProjName)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsInputProject), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            if ("" == this.m_parentHomePath)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsSetRootPath), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            // Copy takes the parent's current project as source and the typed name as target; the
            // parent keeps its original project name afterwards.
            if ("" == this.m_parentProjName)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsSetProjName), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            String oldProjPath = this.m_parentHomePath + "\\" + this.m_parentProjName;
            // The source folder must exist on disk, not just be named in the parent.
            if (!Directory.Exists(oldProjPath)) 
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsCreateProjName), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            // The target must not exist yet, so a copy never merges into another project's folder.
            String newProjPath = this.m_parentHomePath + "\\" + tmpProjName;
            if (Directory.Exists(newProjPath))
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectNameRepeat), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            copyDirectory(oldProjPath,newProjPath);
        
            this.Close();
        }

        /// <summary>
        /// Runs the same checks as copy, then moves the parent's current project folder to the
        /// typed name and updates the parent to follow it.
        /// </summary>
        private void btnRenameProjectName_Click(object sender, EventArgs e)
        {
            String tmpProjName = this.itxtProjectName.Text.Trim();
            if ("ProjectName" == tmpProjName || "" == tmpProjName)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsInputProject), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            if ("" == this.m_parentHomePath)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsSetRootPath), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            if ("" == this.m_parentProjName)
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsSetProjName), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            String oldProjPath = this.m_parentHomePath + "\\" + this.m_parentProjName;
            if (!Directory.Exists(oldProjPath)) 
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_PlsCreateProjName), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            String newProjPath = this.m_parentHomePath + "\\" + tmpProjName;
            // Directory.Move throws when the target exists; this check shows a message instead and
            // keeps the dialog open.
            if (Directory.Exists(newProjPath))
            {
                System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectNameRepeat), multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            Directory.Move(oldProjPath, newProjPath); //重命名

            this.parentForm.Controls["gBoxProjectInfo"].Controls["itxtProjectNameInput"].Text = tmpProjName; 

            this.Close();
        }

        /// <summary>
        /// Clicking the box removes the placeholder so the user types into an empty field.
        /// </summary>
        private void itxtProjectName_Click(object sender, EventArgs e)
        {
            if ("ProjectName" == this.itxtProjectName.Text)
            {
                this.itxtProjectName.Text = "";
            }
            this.itxtProjectName.Text = this.itxtProjectName.Text.Trim();
        }

        private void itxtProjectName_Leave(object sender, EventArgs e)
        {
            // Only an exactly empty box gets the placeholder back; a box holding only spaces is
            // trimmed to empty below and stays empty, which the handlers reject anyway.
            if ("" == this.itxtProjectName.Text)
            {
                this.itxtProjectName.Text = "ProjectName";
            }
            this.itxtProjectName.Text = this.itxtProjectName.Text.Trim();
        }
    }
}
