/*
 * Collects file or folder paths from a file dialog, a folder dialog, a typed path confirmed with
 * Enter, or items dropped on the drop zone, and passes each one to clsShared.AddtoXml, which
 * records it in pathDetails.xml. After a dialog pick, a typed path or a drop, the window opens a
 * new Summary and closes itself, so Summary reloads the list from disk and shows the new rows. The
 * drop zone's border turns green on a yellow background while files are dragged over it, and turns
 * back to gray when the drag leaves or ends in a drop. Any exception goes to
 * clsShared.HandleException, which shows its message in a message box.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace AttribHideUnHide
{
    public partial class AddNew : Window
    {
        public AddNew()
        {
            InitializeComponent();
        }
        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var openFileDialog = new Microsoft.Win32.OpenFileDialog(); 
                // ShowDialog returns a nullable bool, so comparing with true treats both Cancel
                // and a closed dialog as no choice.
                if (openFileDialog.ShowDialog() == true) 
                { 
                    AddtoXml(openFileDialog.FileName); 
                }
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        private void btnFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                // The WinForms folder picker returns a DialogResult, so the test is against OK
                // rather than true.
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AddtoXml(folderBrowserDialog.SelectedPath);
                }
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
                // Only drags that carry file-system paths get the highlight and the Copy effect;
                // anything else is refused with None, so the cursor shows it cannot be dropped.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    dropZoneBorder.BorderBrush = Brushes.Green; 
                    dropZoneBorder.BorderThickness = new Thickness(2); 
                    dropZoneBorder.Background = Brushes.LightYellow;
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
                dropZoneBorder.BorderBrush = Brushes.Gray; 
                dropZoneBorder.BorderThickness = new Thickness(2); 
                dropZoneBorder.Background = Brushes.LightGray;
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
                // A completed drop does not raise DragLeave, so the highlight set in DragEnter is
                // cleared here first.
                dropZoneBorder.BorderBrush = Brushes.Gray; 
                dropZoneBorder.BorderThickness = new Thickness(2); 
                dropZoneBorder.Background = Brushes.LightGray;
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Every dropped item is added, whether it is a file or a folder; one Summary
                    // then opens for all of them.
                    foreach (string file in files)
                    {
                        if (System.IO.Directory.Exists(file))
                        {
                            // File is a folder
                            MessageBox.Show("Folder Dropped: " + file);
                            clsShared.AddtoXml(file);
                        }
                        else
                        {
                            // File is a regular file
                            MessageBox.Show("File Dropped: " + file);
                            clsShared.AddtoXml(file);
                        }
                    }
                    // A duplicate path only produces a message in clsShared.AddtoXml and does not
                    // throw, so Summary still opens after a drop that added nothing new.
                    var objSummary = new Summary();
                        objSummary.Show();
                        this.Close();
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        
        private void AddtoXml(string stringPath)
        {
            try
            {
                // If this call throws, the catch below runs instead and the window stays open; a
                // path already in the list returns normally after its message, so Summary opens in
                // that case too.
                clsShared.AddtoXml(stringPath);
                var objSummary = new Summary();
                    objSummary.Show();
                    this.Close();
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
        /// <summary>
        /// Enter adds the typed or pasted path once it names an existing folder or file, so a
        /// prefix such as a drive is not added while typing.
        /// </summary>
        private void txtPath_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                string stringPath = txtPath.Text;
                // Other keys, and Enter on an empty box, do nothing; a path that names neither an
                // existing folder nor an existing file is ignored without a message.
                if(e.Key == Key.Enter && stringPath.Length > 0)
                {
                    if(System.IO.Directory.Exists(stringPath))
                        AddtoXml(stringPath);
                    if(System.IO.File.Exists(stringPath))
                        AddtoXml(stringPath);
                    
                }
            }
            catch (Exception ex)
            {
                clsShared.HandleException(ex);
            }
        }
    }
}
