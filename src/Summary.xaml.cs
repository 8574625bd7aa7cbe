/*
 * Shows the tracked paths from the second table of pathDetails.xml in a grid. It runs the per-row
 * actions hide, un-hide, open and delete, and navigates to AddNew and ResetPassowrd. Each row
 * action loads a fresh DataSet with clsShared.GetPathDetails, finds the row whose id matches the
 * clicked button's CommandParameter, changes it, writes the file back and rebinds the grid to a
 * newly loaded copy, so the grid shows what was written. Hiding and un-hiding set or clear the
 * system and hidden attributes by running attrib.exe. Files dropped on the grid are added through
 * clsShared, and the grid refreshes without leaving the window.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AttribHideUnHide
{
    public partial class Summary : Window
    {
        public Summary()
        {
            InitializeComponent();
            // The grid binds to the default view of the second table, the tracked paths; the first
            // table holds the password row.
            myDataGrid.ItemsSource = clsShared.GetPathDetails().Tables[1].DefaultView;

        }
        private void btnAddNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var objAddNew = new AddNew();
                    objAddNew.Show();
                    this.Close();
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void btnResetPassword_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var objResetPassowrd = new ResetPassowrd();
                    objResetPassowrd.Show();
                    this.Close();
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var objDataSet = clsShared.GetPathDetails();
                
                Button btn = sender as Button;
                // A CommandParameter that is not a boxed int leaves nullableInt null, and the
                // lookup or foundRow[0] then throws into the catch, which shows the message.
                var id = btn?.CommandParameter;
                int? nullableInt = id as int?;
                var foundRow = objDataSet.Tables[1].Select(string.Format("id = '{0}'", nullableInt));
                foundRow[0]["current_status"] = "Hidden";
                string stringPath = foundRow[0]["path"].ToString();
                // +s +h sets the system and hidden attributes; the quotes keep a path with spaces
                // as one argument.
                string arguments = $"+s +h \"{stringPath}\"";
                // HideUnHide handles its own errors and waits for attrib. The Hidden status is
                // saved whatever attrib does.
                HideUnHide(arguments);
                
                objDataSet.WriteXml("pathDetails.xml",XmlWriteMode.WriteSchema);
                // Rebinding to a fresh load shows the row exactly as it was written to the file.
                myDataGrid.ItemsSource = clsShared.GetPathDetails().Tables[1].DefaultView;
                MessageBox.Show("Selected path is hidden");
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void btnUnHide_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var objDataSet = clsShared.GetPathDetails();
                
                Button btn = sender as Button;
                var id = btn?.CommandParameter;
                int? nullableInt = id as int?;
                var foundRow = objDataSet.Tables[1].Select(string.Format("id = '{0}'", nullableInt));
                foundRow[0]["current_status"] = "Visible";
                string stringPath = foundRow[0]["path"].ToString();
                // -s -h clears both attributes, the reverse of the hide handler.
                string arguments = $"-s -h \"{stringPath}\"";
                HideUnHide(arguments);
                
                objDataSet.WriteXml("pathDetails.xml",XmlWriteMode.WriteSchema);
                myDataGrid.ItemsSource = clsShared.GetPathDetails().Tables[1].DefaultView;
                MessageBox.Show("Selected path is un-hidden");
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        /// <summary>
        /// UseShellExecute must be false for standard output to be redirected, and CreateNoWindow
        /// keeps the console out of sight. The output is read to its end, which waits for attrib,
        /// and the process is then disposed.
        /// </summary>
        private void HideUnHide(string stringArgument)
        {
            try
            {
                ProcessStartInfo processInfo = new ProcessStartInfo
                {
                    FileName = "attrib.exe",
                    Arguments = stringArgument,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                // With UseShellExecute false, Process.Start throws if attrib.exe cannot be
                // started, and the catch below reports it.
                using (Process process = Process.Start(processInfo))
                    process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var objDataSet = clsShared.GetPathDetails();
                
                Button btn = sender as Button;
                var id = btn?.CommandParameter;
                int? nullableInt = id as int?;
                // An id with no matching row makes foundRow[0] throw, and the catch reports it.
                var foundRow = objDataSet.Tables[1].Select(string.Format("id = '{0}'", nullableInt));
                string stringPath = foundRow[0]["path"].ToString();
                // Process.Start receives the stored path itself as the file to start.
                Process.Start(stringPath);
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var objDataSet = clsShared.GetPathDetails();
                
                Button btn = sender as Button;
                var id = btn?.CommandParameter;
                int? nullableInt = id as int?;
                
                // A non-int CommandParameter ends the handler with a message before any lookup.
                if (!nullableInt.HasValue)
                {
                    MessageBox.Show("Invalid ID.");
                    return;
                }
                
                var foundRows = objDataSet.Tables[1].Select(string.Format("id = '{0}'", nullableInt));
                if (foundRows.Length == 0)
                {
                    MessageBox.Show("No record found for the specified ID.");
                    return;
                }
                // The status is upper-cased first, so Hidden, HIDDEN and hidden all ask for
                // confirmation.
                if(foundRows[0]["current_status"].ToString().ToUpper() == "HIDDEN")
                {
                    var result = MessageBox.Show("The selected path is currently HIDDEN. If you tyry to delete that the content also deleted, Are you sure you want to delete it?", "Confirm Delete", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result != MessageBoxResult.Yes)
                        {
                            return;
                        }
                    // A Hidden entry is removed from disk as well: a file is deleted, a folder is
                    // deleted with everything under it, and neither call runs for a path that no
                    // longer exists.
                    if (System.IO.File.Exists(foundRows[0]["path"].ToString())) System.IO.File.Delete(foundRows[0]["path"].ToString());
                    if (System.IO.Directory.Exists(foundRows[0]["path"].ToString())) System.IO.Directory.Delete(foundRows[0]["path"].ToString(), recursive: true);
                    
                    // Delete marks the row as deleted; WriteXml writes only current rows, so the
                    // row is left out of the file.
                    foundRows[0].Delete();
                }else
                    foundRows[0].Delete();
                
                // For a path not marked Hidden, only the list entry goes; the file or folder stays
                // on disk.
                objDataSet.WriteXml("pathDetails.xml",XmlWriteMode.WriteSchema);
                myDataGrid.ItemsSource = clsShared.GetPathDetails().Tables[1].DefaultView;
                MessageBox.Show("Selected path is deleted");
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        
        private void DropZone_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // This is the same drag highlight as in AddNew, applied to the grid itself.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    myDataGrid.BorderBrush = Brushes.Green; 
                    myDataGrid.BorderThickness = new Thickness(2); 
                    myDataGrid.Background = Brushes.LightYellow;
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void DropZone_DragLeave(object sender, DragEventArgs e)
        {
            try
            {
                myDataGrid.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#0078D4");
                myDataGrid.BorderThickness = new Thickness(1); 
                myDataGrid.Background = Brushes.LightGray;
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void DropZone_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // A completed drop does not raise DragLeave, so the highlight is reset here.
                myDataGrid.BorderBrush = (Brush)new BrushConverter().ConvertFrom("#0078D4");
                myDataGrid.BorderThickness = new Thickness(1); 
                myDataGrid.Background = Brushes.LightGray;
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Each dropped path is saved and refreshes the grid as it is added, and the
                    // window stays open.
                    foreach (string file in files)
                    {
                        if (System.IO.Directory.Exists(file))
                        {
                            // File is a folder
                            MessageBox.Show("Folder Dropped: " + file);
                            AddtoXml(file);
                        }
                        else
                        {
                            // File is a regular file
                            MessageBox.Show("File Dropped: " + file);
                            // Files and folders take the same route; the branch only changes the
                            // message shown.
                            AddtoXml(file);
                        }
                        
                    }
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        /// <summary>
        /// An error from clsShared.AddtoXml is reported here and the grid is not rebound; the drop
        /// loop then goes on with the next path, and paths saved earlier stay saved.
        /// </summary>
        private void AddtoXml(string stringPath)
        {
            try
            {
                clsShared.AddtoXml(stringPath);
                myDataGrid.ItemsSource = clsShared.GetPathDetails().Tables[1].DefaultView;
                
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
    }
}
