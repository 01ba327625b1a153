using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace BussinessRule
{
    public class Tools
    {
        /// <summary>
        /// Set data to Combox
        /// </summary>
        /// <param name="type"></param>
        /// <param name="table"></param>
        public void SetCombox(Type type, DataTable table)
        {
            // Fills a two-column table with one row per enum member: column 0 is the member name
            // with underscores shown as spaces, column 1 is its integer value. The table must
            // already have at least two columns.
            DataRow row;
            foreach (string name in Enum.GetNames(type))
            {
                // Rows are appended, so any rows already in the table come before these and the
                // index pass below starts at the first added row.
                row = table.NewRow();
                row[0] = name.Replace("_", " ");
                row[1] = 0;
                table.Rows.Add(row);
            }
            // Values are filled in a second pass that relies on GetValues returning members in the
            // same order as GetNames, so row i gets the value of the member named in row i.
            int i = table.Rows.Count - Enum.GetNames(type).Length;
            foreach (int value in Enum.GetValues(type))
            {
                table.Rows[i][1] = value;
                i++;
            }
        }

        /// <summary>
        /// Select Last Row if edit
        /// </summary>
        /// <param name="gv"></param>
        /// <param name="selectedRow"></param>
        public void SeleteLastRow(DataGridView gv, ref int selectedRow)
        {
            // An empty grid is left untouched and selectedRow keeps its value.
            if (gv.Rows.Count > 0)
            {
                // The first row is deselected before choosing one, so after this call only the
                // chosen row is selected, unless other rows were already selected.
                gv.Rows[0].Selected = false;
                // A negative index means no previous selection; the last visible row is chosen and
                // its index is written back to the caller.
                if (selectedRow < 0)
                {
                    selectedRow = gv.Rows.GetLastRow(DataGridViewElementStates.Visible);
                    gv.Rows[selectedRow].Selected = true;
                }
                else
                {
                    // A remembered index that is past the end, for example after rows were
                    // removed, falls back to the first row.
                    if (selectedRow < gv.Rows.Count)
                    {
                        gv.Rows[selectedRow].Selected = true;
                    }
                    else
                    {
                        selectedRow = 0;
                        gv.Rows[0].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Get Sort Param
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public ListSortDirection GetSortParam(SortOrder order)
        {
            // Any order other than Ascending, including SortOrder.None, is treated as Descending.
            if (SortOrder.Ascending == order)
            {
                return ListSortDirection.Ascending;
            }
            else
            {
                return ListSortDirection.Descending;
            }
        }

        /// <summary>
        /// Select All CheckBox in Panel
        /// </summary>
        /// <param name="check"></param>
        /// <param name="panel"></param>
        public void SelectAll(bool check,Panel panel)
        {
            // Every control in the panel is assumed to be a CheckBox; any other control makes the
            // cast return null and the next line throws.
            foreach (Control control in panel.Controls)   
            {
                CheckBox c= control as CheckBox;
                c.Checked = check;
            }
        }

        /// <summary>
        /// Get int from checkbox selected
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        public int GetSelection(Panel panel)
        {
            // Builds a bit mask from the checked boxes. Each box name carries its flag value after
            // the first two characters, so boxes named "cb4" and "cb16", both checked, give 20.
            int selection=0;
            foreach(Control check in panel.Controls)
            {
                CheckBox c = check as CheckBox;
                if (c.Checked)
                {
                    // Values are added, not OR-ed, so two boxes carrying the same flag would count
                    // it twice.
                    selection += Convert.ToInt32(check.Name.Substring(2)); 
                }
            }
            return selection;
        }

        /// <summary>
        /// Set highlight in gridview
        /// </summary>
        /// <param name="strCol"></param>
        /// <param name="strValue"></param>
        /// <param name="gv"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public bool IsHighlight(string strCol, string strValue,DataGridView gv, int rowIndex)
        {
            // Returns true if any one of the listed columns matches its value; the columns and
            // values are comma-separated lists paired by position, so "Status,Priority" with
            // "32,16" tests two cells.
            bool result = false;
            string[] strCols = strCol.Split(',');
            string[] values = strValue.Split(',');
            // The value list must have at least as many entries as the column list, or indexing it
            // throws.
            for (int i = 0; i < strCols.Length; i++)
            {
                int value = Convert.ToInt32(gv.Rows[rowIndex].Cells[strCols[i]].Value);
                if (value == Convert.ToInt32(values[i]))
                {
                    result = true;
                }
            }
            return result;
        }

        #region Treeview
        /// <summary>
        /// Fill data in Enum into selection treeview
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="type"></param>
        /// <param name="index"></param>
        public void FillSelectionTreeView(TreeView tv, Type type, int index)
        {
            // Adds a new root node named after the enum type with one child per member; index must
            // be the position the new root takes in tv.Nodes, usually the current node count.
            tv.BeginUpdate();
            tv.Nodes.Add(new TreeNode(type.Name));
            int i;
            foreach (int value in Enum.GetValues(type))
            {
                i = tv.Nodes[index].Nodes.Add(new TreeNode(Enum.GetName(type, value)));
                // The Tag holds the member value as a string, which GetSelection(TreeNode) later
                // adds up as a flag.
                tv.Nodes[index].Nodes[i].Tag = value.ToString();
                tv.Nodes[index].Nodes[i].Name = Enum.GetName(type, value);
            }
            tv.EndUpdate();
        }

        /// <summary>
        /// Fill data in Enum into selection treeview
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="type"></param>
        /// <param name="index"></param>
        public void FillSelectionTreeView(TreeView tv, Type type, int index,Data.dsEnum enums)
        {
            // Same as the overload above, but a child's text and name come from the matching row
            // in enums when there is one; children with no matching row keep the member name as
            // text and get no Name.
            tv.BeginUpdate();
            tv.Nodes.Add(new TreeNode(type.Name));
            int i;
            DataRow[] rows;
            Data.dsEnum.EnumRow row;
            foreach (int value in Enum.GetValues(type))
            {
                i = tv.Nodes[index].Nodes.Add(new TreeNode(Enum.GetName(type, value)));
                tv.Nodes[index].Nodes[i].Tag = value.ToString();  
                // The filter is built from the type name and value inside quotes, so a type name
                // containing a quote would break the expression.
                rows = enums.Enum.Select("EnumName='"+type.Name+"' and Value='"+value.ToString()+"'");
                // Only the first matching row is used if there are several.
                if (rows != null && rows.Length>0)
                {
                    row = rows[0] as Data.dsEnum.EnumRow;
                    tv.Nodes[index].Nodes[i].Text=row.Display;
                    tv.Nodes[index].Nodes[i].Name = row.Name.Trim();
                }
            }
            tv.EndUpdate();
        }

        /// <summary>
        /// Initialize TreeView
        /// </summary>
        /// <param name="tv"></param>
        public void InitTreeView(TreeView tv)
        {
            // Expands every node and checks every node, roots included.
            tv.ExpandAll();
            CheckAllNodes(tv, true);
        }

        /// <summary>
        /// CheckAllNode by isChecked
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isChecked"></param>
        public void CheckAllNodes(TreeNode node, bool isChecked)
        {
            // Sets the state on all descendants of node but not on node itself.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                node.Nodes[i].Checked = isChecked;
                CheckAllNodes(node.Nodes[i], isChecked);
            }
        }

        public void CheckAllNodes(TreeView tv, bool isChecked)
        {
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                tv.Nodes[i].Checked = isChecked;
                CheckAllNodes(tv.Nodes[i], isChecked);
            }
        }

        /// <summary>
        /// Check Node by Text
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="isChecked"></param>
        /// <param name="text"></param>
        public void CheckNodeByText(TreeView tv, bool isChecked, string text)
        {
            TreeNode node = GetNodeByText(tv, text);
            if (node != null)
            {
                node.Checked = isChecked;
            }
        }

        /// <summary>
        /// Check Node by Name
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="isChecked"></param>
        /// <param name="text"></param>
        public void CheckNodeByName(TreeView tv, bool isChecked, string text)
        {
            TreeNode node = GetNodeByName(tv, text);
            if (node != null)
            {
                node.Checked = isChecked;
            }
        }

        /// <summary>
        /// Get int from Treeview selected node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public int GetSelection(TreeNode node)
        {
            // Adds up the Tag values of every checked descendant at any depth; node's own state
            // and Tag are not counted. Each checked Tag must convert to an int.
            int result = 0;
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                int value=0;
                if (node.Nodes[i].Checked)
                {
                    value = Convert.ToInt32(node.Nodes[i].Tag);
                }
                // Children of an unchecked node are still visited and their values still count.
                result = result + GetSelection(node.Nodes[i]) + value;
            }
            return result;
        }

        /// <summary>
        /// Get Node by Text in Node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public TreeNode GetNodeByText(TreeNode node, string text)
        {
            // Depth-first search of node's descendants, returning the first whose Text equals
            // text, or null. node itself is not tested.
            TreeNode result = null;
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (node.Nodes[i].Text == text)
                {
                    result = node.Nodes[i];
                    return result;
                }
                result = GetNodeByText(node.Nodes[i], text);
                if (result != null)
                {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Get Node by Text in TreeView
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public TreeNode GetNodeByText(TreeView tv, string text)
        {
            // Tests each root and then its subtree before moving on to the next root, so the first
            // match in display order wins.
            TreeNode result = null;
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                if (tv.Nodes[i].Text == text)
                {
                    result = tv.Nodes[i];
                    break;
                }
                else
                {
                    result = GetNodeByText(tv.Nodes[i], text);
                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Get Node by Name in Node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public TreeNode GetNodeByName(TreeNode node, string text)
        {
            // Same search as GetNodeByText, but compares Name.
            TreeNode result = null;
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (node.Nodes[i].Name == text)
                {
                    result = node.Nodes[i];
                    return result;
                }
                result = GetNodeByName(node.Nodes[i], text);
                if (result != null)
                {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Get Node by Name in TreeView
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public TreeNode GetNodeByName(TreeView tv, string text)
        {
            TreeNode result = null;
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                if (tv.Nodes[i].Name == text)
                {
                    result = tv.Nodes[i];
                    break;
                }
                else
                {
                    result = GetNodeByName(tv.Nodes[i], text);
                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Treeview after check
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="e"></param>
        public void tvSelection_AfterCheck(TreeView tv, TreeViewEventArgs e)
        {
            // Only a check change on a root node is passed down to its children; changes on deeper
            // nodes do not affect other nodes.
            bool isRoot = false;
            foreach (TreeNode node in tv.Nodes)
            {
                if (node == e.Node)
                {
                    isRoot = true;
                    break;
                }
            }
            if (isRoot)
            {
                bool isCheck = e.Node.Checked;

                // Setting Checked on the children raises AfterCheck again, but those nodes are not
                // roots, so this branch does not run again for them.
                CheckAllNodes(e.Node, isCheck);
            }

        }

        #endregion

        #region Authencated
        /// <summary>
        /// Get Authencated Key
        /// </summary>
        /// <returns></returns>
        public static string GetAuthencatedKey()
        {
            return Properties.Settings.Default.AuthencatedKey;
        }
        #endregion

        #region Time
        /// <summary>
        /// Transfer value in cbo to seconds
        /// </summary>
        /// <param name="timer"></param>
        /// <returns></returns>
        public int GetTime(int timer)
        {
            int time = 0;
            // Maps a TimeCategory value to the number of seconds in one unit; an unknown value
            // gives 0, so a product with it becomes 0.
            switch (timer)
            {
                case (int)TimeCategory.Seconds:
                    time = 1;
                    break;
                case (int)TimeCategory.Minutes:
                    time = 60;
                    break;
                case (int)TimeCategory.Hours:
                    time = 3600;
                    break;
                default:
                    break;
            }
            return time;
        }

        /// <summary>
        /// Get Time from global second
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="timer"></param>
        /// <returns></returns>
        public int GetTimeFromSeconds(int seconds, out int  timer)
        {
            // Picks the largest unit that divides evenly: 7200 gives 2 Hours, 90 gives 90 Seconds,
            // 120 gives 2 Minutes. Zero divides evenly by 3600 and gives 0 Hours.
            timer = (int)TimeCategory.Seconds;
            if (seconds % 3600 == 0)
            {
                timer = (int)TimeCategory.Hours;
                return seconds / 3600;
            }
            else if (seconds % 60 == 0)
            {
                timer = (int)TimeCategory.Minutes;
                return seconds / 60;
            }
            else
            {
                return seconds;
            }
        }




        #endregion
    }
}
