/*
 * Makes sure three fixed custom variables appear in the step's record-data list, adding any that
 * are missing. Nothing happens during a step reset or while the main form is read-only. Otherwise
 * it runs in build-test display mode, or in default display mode when m_mode is 1. For each
 * variable ID it scans mRecordDataStSM.m_vcRecordDataSt for a data-source-1 entry whose name
 * matches the custom variable's name, and appends a new entry only if none is found, so a repeated
 * call leaves the list unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        public void AddDefaultRecordFileData()
        {
            // While the step is being reset or the form is read-only, the list is left untouched.
            if (!m_bResetStep && !mainForm.m_bReadOnly)
            {
                if ((mainForm.m_mode == 1 && mainForm.m_eShowMode == EnumShowMode.eShowMode_Default)
                    || mainForm.m_eShowMode == EnumShowMode.eShowMode_BuildTest)
                {
                    // An entry counts as present by name, not by dwVarID: a source-1 entry with
                    // the same name matches even if its ID differs, and entries from other sources
                    // are ignored.
                    bool b_flag = false;
                    for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
                    {
                        // The string is built from the whole char array, so any padding characters
                        // take part in the comparison on both sides.
                        string s1 = new string(mainForm.m_AddConstomVarS.gGetConstomVarByID(20971573u).m_vcchName);
                        RecordDataSt mtemp1 = mRecordDataStSM.m_vcRecordDataSt[i];
                        if (mtemp1.btDataSrc == 1)
                        {
                            string s2 = new string(mtemp1.m_vcchName);
                            if (s1.Equals(s2))
                            {
                                b_flag = true;
                                break;
                            }
                        }
                    }

                    if (!b_flag)
                    {
                        // New entries go at the end, so if all three are missing they are added in
                        // the order the IDs are checked here.
                        RecordDataSt mtemp = new RecordDataSt();
                        mtemp.dwVarID = 20971573u;
                        mtemp.btDataSrc = 1;
                        mtemp.m_vcchName = mainForm.m_AddConstomVarS.gGetConstomVarByID(20971573u).m_vcchName;
                        mRecordDataStSM.m_vcRecordDataSt.Add(mtemp);
                    }

                    // The flag must be cleared before each search, or a match for the previous ID
                    // would suppress this add.
                    b_flag = false;
                    for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
                    {
                        string s1 = new string(mainForm.m_AddConstomVarS.gGetConstomVarByID(24117286u).m_vcchName);
                        RecordDataSt mtemp1 = mRecordDataStSM.m_vcRecordDataSt[i];
                        if (mtemp1.btDataSrc == 1)
                        {
                            string s2 = new string(mtemp1.m_vcchName);
                            if (s1.Equals(s2))
                            {
                                b_flag = true;
                                break;
                            }
                        }
                    }

                    if (!b_flag)
                    {
                        RecordDataSt mtemp = new RecordDataSt();
                        mtemp.dwVarID = 24117286u;
                        mtemp.btDataSrc = 1;
                        mtemp.m_vcchName = mainForm.m_AddConstomVarS.gGetConstomVarByID(24117286u).m_vcchName;
                        mRecordDataStSM.m_vcRecordDataSt.Add(mtemp);
                    }

                    b_flag = false;
                    for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
                    {
                        string s1 = new string(mainForm.m_AddConstomVarS.gGetConstomVarByID(22020116u).m_vcchName);
                        RecordDataSt mtemp1 = mRecordDataStSM.m_vcRecordDataSt[i];
                        if (mtemp1.btDataSrc == 1)
                        {
                            string s2 = new string(mtemp1.m_vcchName);
                            if (s1.Equals(s2))
                            {
                                b_flag = true;
                                break;
                            }
                        }
                    }

                    // After this block, each of the three names has at least one source-1 entry in
                    // the list.
                    if (!b_flag)
                    {
                        RecordDataSt mtemp = new RecordDataSt();
                        mtemp.dwVarID = 22020116u;
                        mtemp.btDataSrc = 1;
                        mtemp.m_vcchName = mainForm.m_AddConstomVarS.gGetConstomVarByID(22020116u).m_vcchName;
                        mRecordDataStSM.m_vcRecordDataSt.Add(mtemp);
                    }
                }
            }

        }
    }
}
