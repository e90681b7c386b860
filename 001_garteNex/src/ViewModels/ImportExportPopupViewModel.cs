/*
 * Manages a popup listing stored configuration database files, with selecting, saving the current
 * whiteboard setup as a new file, importing, exporting, deleting and loading. The list comes from
 * the DatabaseManager singleton and is refreshed on construction and after saving and importing.
 * Saving walks the boards of DriverOptionPageViewModel.ThisInstance and collects each board's
 * connections into a WhiteBoardConglomerate. Each conglomerate's data goes into per-group slots of
 * a fresh PacketBreakdownModel before DatabaseManager creates the file. Select_Command sets
 * CurrentDatabaseConfigModel, which Export, Delete and Load then act on, and LoadEnabled and
 * DeleteEnabled follow that selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using garteNex.Enums;
using garteNex.Interfaces;
using garteNex.Managers;
using garteNex.Models;
using garteNex.Views;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class ImportExportPopupViewModel: BaseViewModel
    {
        private bool _deleteEnabled;
        public bool DeleteEnabled
        {
            get
            {
                return _deleteEnabled;
            }
            set
            {
                if (_deleteEnabled == value) return;
                _deleteEnabled = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<PacketBreakdownModel> _DBFiles = new ObservableCollection<PacketBreakdownModel>();
        public ObservableCollection<PacketBreakdownModel> DBFiles
        {
            get { return _DBFiles; }
            set
            {
                // Raising a change for Delete_Command makes bindings fetch that command again;
                // each command getter below builds a new Command.
                if (object.Equals(DBFiles, value)) return;
                _DBFiles = value;
                OnPropertyChanged("Delete_Command");
                OnPropertyChanged();
            }
        }

        private PacketBreakdownModel _CurrentDatabaseConfigModel;
        public PacketBreakdownModel CurrentDatabaseConfigModel
        {
            get
            {
                return _CurrentDatabaseConfigModel;
            }
            set
            {
                if (object.Equals(CurrentDatabaseConfigModel, value)) return;
                _CurrentDatabaseConfigModel = value;
                // Re-announces both commands that depend on the selection, so bound controls pick
                // up fresh Command instances.
                OnPropertyChanged("Select_Command");
                OnPropertyChanged("Delete_Command");
                OnPropertyChanged();
            }
        }

        private bool _loadEnabled;

        public bool LoadEnabled
        {
            get
            {
                return _loadEnabled;
            }
            set
            {
                if (_loadEnabled == value) return;
                _loadEnabled = value;
                OnPropertyChanged();
            }
        }




        /// <summary>
        /// The refresh runs first, so DBFiles takes the manager's list after it has been rebuilt.
        /// </summary>
        public ImportExportPopupViewModel()
        {
            DatabaseManager.GetInstance().RefreshList();
            DBFiles = DatabaseManager.GetInstance().DriverDBConfigs;
        }

        /// <summary>
        /// Copies one group's data into slot groupNo - 1 of each per-group table, so group 1 lands
        /// at index 0. Task mode and config are always written. The map and parameters go to the
        /// tables matching groupMode, and a mode matching none of the cases writes only mode and
        /// config. Because SaveConfirmed sizes TaskMode.Data to four bytes, a group number outside
        /// 1 to 4 throws IndexOutOfRangeException on the first line.
        /// </summary>
        private void TransformAndSave(PacketBreakdownModel databaseConfig, WhiteBoardConglomerate wbc)
        {
            databaseConfig.TaskMode.Data[wbc.groupNo - 1] = wbc.TaskMode;
            databaseConfig.TaskConfigs[wbc.groupNo - 1].Data = wbc.TaskConfig;

            switch (wbc.groupMode)
            {
                case GroupMode.onOff:
                    databaseConfig.TaskMaps[wbc.groupNo - 1].Data = wbc.TaskMap;
                    databaseConfig.TaskParams[wbc.groupNo - 1].Data = wbc.TaskParams;
                    break;
                case GroupMode.cctStatic:
                    databaseConfig.StaticCCTMaps[wbc.groupNo - 1].Data = wbc.TaskMap;
                    databaseConfig.StaticCCTParams[wbc.groupNo - 1].Data = wbc.TaskParams;
                    break;
                case GroupMode.cctDynamic:
                    databaseConfig.DynamicCCTMaps[wbc.groupNo - 1].Data = wbc.TaskMap;
                    databaseConfig.DynamicCCTParams[wbc.groupNo - 1].Data = wbc.TaskParams;
                    break;
                case GroupMode.rgbCycle:
                    databaseConfig.CycleMaps[wbc.groupNo - 1].Data = wbc.TaskMap;
                    databaseConfig.CycleParams[wbc.groupNo - 1].Data = wbc.TaskParams;
                    break;
            }

        }

        /// <summary>
        /// text is the name handed to CreateDatabase for the new file. Every board in the option
        /// page's list is written. Boards sharing a group number write to the same slots, and the
        /// later board wins.
        /// </summary>
        internal void SaveConfirmed(string text)
        {
			WhiteBoards onBoards = DriverOptionPageViewModel.ThisInstance.WhiteBoardBtnList;

			PacketBreakdownModel packetBreakdown = new PacketBreakdownModel();

            packetBreakdown.CreateObject();
            // One task mode byte per group.
            packetBreakdown.TaskMode.Data = new byte[4];



            foreach (CompleteBoard whiteboard in onBoards)
            {
                WhiteBoardConglomerate wbc = new WhiteBoardConglomerate();
                
				// The type of the left button decides the roles. A policy on the left pairs with
				// an output on the right, and an input on the left pairs with a policy on the
				// right. The Contains checks keep each button once even when it appears in several
				// connections. Connections whose left button is neither type are skipped.
				foreach(ConnectedWhiteboardBtns connect in whiteboard.connected)
				{
					if(connect.leftBtn.type == DropDownType.policy)
					{
						if(!wbc.policies.Contains(connect.leftBtn))
						{
							wbc.policies.Add(connect.leftBtn);
						}
						if (!wbc.outputs.Contains(connect.rightBtn))
						{
							wbc.outputs.Add(connect.rightBtn);
						}
						
					}else if(connect.leftBtn.type == DropDownType.input)
					{
						if (!wbc.policies.Contains(connect.rightBtn))
						{
                            wbc.policies.Add(connect.rightBtn);
						}
						if (!wbc.inputs.Contains(connect.leftBtn))
						{
							wbc.inputs.Add(connect.leftBtn);
						}
						
					}
				}
                wbc.CCTValues = whiteboard.CCTValue;
                wbc.groupNo = whiteboard.Group;
                // PrepareRDM is called after the CCT values and group number are set and before
                // TransformAndSave reads the conglomerate.
                wbc.PrepareRDM();
                TransformAndSave(packetBreakdown, wbc);
            }



			// Refreshing after the database is created makes the new file show up in the list.
			DatabaseManager.GetInstance().CreateDatabase(packetBreakdown, text);
			DatabaseManager.GetInstance().RefreshList();

        }


        /// <summary>
        /// Copies a picked file into the app's local data folder under a normalised name that
        /// always starts with "idsDB-" and ends with ".db". The normalised name is written back
        /// onto the passed file. For example, "setup" and "setup.db" both become "idsDB-setup.db",
        /// and "idsDB-setup" becomes "idsDB-setup.db". count is the first suffix number tried on a
        /// name clash.
        /// </summary>
        private void CheckIfExistAndCreate(FileData file, int count)
        {
            if (!file.FileName.StartsWith("idsDB-"))
            {
                if (!file.FileName.EndsWith(".db"))
                    file.FileName = "idsDB-" + file.FileName + ".db";
                else
                    file.FileName = "idsDB-" + file.FileName;
            }
            else
            {
                if (!file.FileName.EndsWith(".db"))
                    file.FileName = file.FileName + ".db";
            }


            if (!File.Exists(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), file.FileName)))
            {
                var dbPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), file.FileName);
                System.IO.Path.Combine(file.FilePath, file.FileName);
                // The file is created and closed first, then WriteAllBytes fills it with the
                // picked file's bytes.
                using (var _ = File.Create(dbPath))
                { }
                System.IO.File.WriteAllBytes(dbPath, file.DataArray);
            }
            else
            {
                // On a name clash the adjusted name gets "(n)" before its extension. Starting at
                // count 1, "a.db" becomes "idsDB-a(1).db", then "idsDB-a(2).db", until a free name
                // turns up.
                String Name = Path.GetFileNameWithoutExtension(file.FileName);
                String Extention = Path.GetExtension(file.FileName);
                var CompletePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Name + Extention);
                while (File.Exists(CompletePath))
                {
                    String newName = String.Format("{0}({1})", Name, count++);
                    CompletePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), newName + Extention);
                }

                using (var _ = File.Create(CompletePath))
                { }
                System.IO.File.WriteAllBytes(CompletePath, file.DataArray);
            }
        }


        public Command Select_Command
        {
            get
            {
                return new Command((s) =>
                {
                    // A null or non-model argument becomes null. That leaves nothing selected but
                    // still enables both buttons.
                    PacketBreakdownModel model = s as PacketBreakdownModel;
                    LoadEnabled = true;
                    DeleteEnabled = true;
                    // The previous selection is cleared so only one entry is marked at a time.
                    if (CurrentDatabaseConfigModel != null)
                    {
                        CurrentDatabaseConfigModel.Selected = false;
                        CurrentDatabaseConfigModel.NotCorruptAndSelected = false;
                    }
                    CurrentDatabaseConfigModel = model;
                    if (CurrentDatabaseConfigModel != null)
                    {
                        // A corrupt entry stays the current model with delete allowed but load
                        // disabled. It gets NotCorruptAndSelected set instead of Selected.
                        if (!CurrentDatabaseConfigModel.NotCorrupt)
                        {
                            LoadEnabled = false;
                            CurrentDatabaseConfigModel.NotCorruptAndSelected = true;
                            return;
                        }
                        CurrentDatabaseConfigModel.Selected = true;
                    }

                });
            }
        }

        public Command Save_Command
        {
            get
            {
                return new Command(async () =>
                {
                    // The name popup receives this view model.
                    await PopupNavigation.Instance.PushAsync(new AddTextPopup("Select Name", this), true);
                });
            }
        }

        public Command Close_Command
        {
            get
            {
                return new Command(async () =>
                {
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }



        public Command Export_Command
        {
            get
            {
                return new Command(async () =>
                 {
                     // Requires a current selection. The platform IFileSave service receives its
                     // file path and name.
                     DependencyService.Get<IFileSave>().OpenDialog(CurrentDatabaseConfigModel.Filepath, CurrentDatabaseConfigModel.Name);
                 });
            }
        }
        public Command Import_Command
        {
            get
            {
                return new Command(async () =>
                {
                    // If the picker throws, file stays this empty FileData and the copy below is
                    // still attempted with it. Both steps catch and ignore exceptions, and the
                    // list is refreshed either way.
                    FileData file= new FileData();
                    try
                    {
                        file = await CrossFilePicker.Current.PickFile();
                    }
                    catch (System.Exception e)
                    {
                        
                    }

                    try
                    {
                        if (file != null)
                            CheckIfExistAndCreate(file,1);
                    }
                    catch (System.Exception e)
                    {

                    }

                    DatabaseManager.GetInstance().RefreshList();


                });
            }
        }

        public Command Delete_Command
        {
            get
            {
                return new Command(() =>
                {
                    // Removes the entry from the list and deletes its file on disk.
                    // CurrentDatabaseConfigModel keeps pointing at the removed entry, and both
                    // buttons stay disabled until another selection is made.
                    DBFiles.Remove(CurrentDatabaseConfigModel);
                    CurrentDatabaseConfigModel.Selected = false;
                    System.IO.File.Delete(CurrentDatabaseConfigModel.Filepath);
                    LoadEnabled = false;
                    DeleteEnabled = false;
                });
            }
        }

        public Command Load_Command
        {
            get
            {
                return new Command(async() =>
                {
                    // Hands the selected model to a ReconfigurationManager, then closes the popup
                    // once ConfigurationReceivedComplete returns.
                    ReconfigurationManager r = new ReconfigurationManager(CurrentDatabaseConfigModel);
                    r.ConfigurationReceivedComplete();
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }

    }
}
