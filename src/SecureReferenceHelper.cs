/*
 * A Windows Forms window that connects to an Operations Manager management group, lists secure
 * reference alerts, and shows the selected alert's resolution, profile, accounts, properties,
 * history and context on tabs. From there the user can close the alert, distribute its run-as
 * account to the alerting computer or to all computers, or open an accounts dialog. Menu, context
 * menu and button handlers all lead into a few actions (connect, refresh, resolve, distribute,
 * investigate, disconnect, exit), and each action ends in UpdateControlsState, which rebuilds the
 * list from alertCache and enables commands from the connection, the selection and the current
 * tab. A refresh goes through StartWorkAndRun: a background thread hands the work back to the UI
 * thread with Invoke, retries once on some failures, and then signals workerDoneEvent. Disconnect
 * and close go through WaitStopWorkerAndRun, whose thread first waits on that event, so they never
 * run while a refresh is still in progress.
 */
namespace OpsMgr.Tools.SecureReference
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Windows.Forms;
    using System.Globalization;
    using System.Drawing;
    using Microsoft.EnterpriseManagement.Common;
    using Microsoft.EnterpriseManagement.Monitoring;
    using Microsoft.EnterpriseManagement.Monitoring.Security;
    using Microsoft.EnterpriseManagement;
    using OpsMgr.Tools.SecureReference.Properties;

    /// <summary>
    /// The form owns the connection (mg), the cached alert list and both worker threads; all
    /// handlers run on the UI thread, and the background threads only wait and then call back into
    /// it through Invoke.
    /// </summary>
    public class SecureReferenceHelper : System.Windows.Forms.Form
    {
        /// <summary>
        /// MOM.NET client object reference
        /// </summary>
        private Microsoft.EnterpriseManagement.ManagementGroup mg;

        /// <summary>
        /// Stops handling events during UI update
        /// </summary>
        private bool stopUIEventProcessing;

        /// <summary>
        /// Connect to the local host without showing the connect dialog
        /// </summary>
        private bool useLocalHost;

        /// <summary>
        /// Remove duplicates check box state
        /// </summary>
        private bool removeNotDefinedDuplicates;

        /// <summary>
        /// Display refresh notification check box state
        /// </summary>
        private bool displayRefreshNotification = true;

        /// <summary>
        /// Worker thread synchronization object
        /// </summary>
        private AutoResetEvent workerDoneEvent = new AutoResetEvent(true);

        /// <summary>
        /// Worker thread that does all MOM.NET call to prevent UI blocking
        /// </summary>
        private Thread startBackgroundWork;

        /// <summary>
        /// Object for cache lock
        /// </summary>
        private object alertCacheLock = new object();

        /// <summary>
        /// Represents cached list of monitoring events (alerts)
        /// </summary>
        private List<AlertNode> alertCache = new List<AlertNode>();

        /// <summary>
        /// Flag for forcing form close
        /// </summary>
        private bool closeFormForce;

        /// <summary>
        /// Worker thread that clean up things, terminate threads etc. to allow clean closing
        /// </summary>
        private System.Threading.Thread stopBackgroundWork;

        #region Form lifecycle event handling

        /// <summary>
        /// Form initialization
        /// </summary>
        public SecureReferenceHelper(string[] args)
        {
            // Process command line parameters
            if (args.Length >= 1)
            {
                // Every argument is scanned, so "/local" counts in any position and any letter
                // case (for example "/LOCAL"); other arguments are ignored.
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].Equals("/local", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Makes the first Connect call ConnectWorker directly instead of showing
                        // the connect dialog; Connect clears the flag after that attempt, so later
                        // connects always show the dialog.
                        this.useLocalHost = true;
                    }
                }
            }

            // Initialize form components
            InitializeComponent();

            // Set button images
            this.connectToolStripMenuItem.Image = Resources.Connect;
            // The images are assigned after InitializeComponent because the menu items do not
            // exist before it runs.
            this.disconnectToolStripMenuItem.Image = Resources.Disconnect;

            // Set form icon
            this.Icon = Resources.App;
            
            // Update UI
            this.UpdateControlsState(false, false);
        }
        #endregion

        #region Form main menu event handling

        /// <summary>
        /// Connect
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // DoConnect enables Disconnect only when Connect returns OK.
            this.DoConnect();
        }

        /// <summary>
        /// Disconnect
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Disconnect();
        }

        /// <summary>
        /// Refresh
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is reset to Default by UpdateControlsState when the worker has
            // reloaded the cache.
            this.Cursor = Cursors.WaitCursor;
            // displayRefreshNotification decides whether the refresh dialog appears first; the
            // user can switch it off from inside that dialog.
            this.RefreshAlerts(displayRefreshNotification);
        }

        /// <summary>
        /// Refresh context menu
        /// </summary>
        private void refreshToolStripContextMenuItem_Click(object sender, System.EventArgs e)
        {
            // Takes the same path as the main menu Refresh, including the optional refresh dialog.
            this.Cursor = Cursors.WaitCursor;
            this.RefreshAlerts(displayRefreshNotification);
        }

        /// <summary>
        /// Resolve
        /// </summary>
        private void resolveToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Resolve restores the default cursor itself when nothing gets resolved.
            this.Cursor = Cursors.WaitCursor;
            this.Resolve();
        }

        /// <summary>
        /// Resolve context menu
        /// </summary>
        private void resolveToolStripContextMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same path as the main menu Close Alert.
            this.Cursor = Cursors.WaitCursor;
            this.Resolve();
        }

        /// <summary>
        /// Exit
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Exit sets closeFormForce before closing, so the FormClosing handler lets this close
            // go through at once.
            this.Exit();
        }

        /// <summary>
        /// Connect when form is shown
        /// </summary>
        private void SecureReferenceHelper_Shown(object sender, System.EventArgs e)
        {
            // Connecting from Shown instead of the constructor lets the connect dialog and message
            // boxes use the visible form as their owner.
            this.DoConnect();
            // Rebuilds the list from whatever alertCache holds now; the refresh queued by Connect
            // rebuilds it again when the worker finishes.
            this.UpdateControlsState(true, false);
        }

        /// <summary>
        /// Check if disconnect is in progress
        /// </summary>
        private void SecureReference_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Exiting may cancel this close and finish it later from a disconnect or stop worker.
            this.Exiting(e);
        }
        #endregion

        #region Main form context menu event handling

        /// <summary>
        /// Investigate
        /// </summary>
        private void investigateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Investigate returns a DialogResult that is discarded here; a Yes from the accounts
            // dialog already resolves the alert inside Investigate.
            this.Investigate();
        }

        /// <summary>      
        /// Investigate
        /// </summary>
        private void investigateToolStripContextMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same as the main menu Investigate.
            this.Investigate();
        }

        /// <summary>
        /// Resolve and distribute to a computer
        /// </summary>
        private void resolveAutoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // false sends the account only to the health services approved for it, and resolves
            // the alert if distribution succeeds.
            this.DistributeAndClose(false);
        }

        /// <summary>
        /// Resolve and distribute to a computer
        /// </summary>
        private void resolveAutoToolStripContextMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same as the main menu single-computer distribution.
            this.DistributeAndClose(false);
        }

        /// <summary>
        /// Resolve and distribute to all
        /// </summary>
        private void resolveAllToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // true distributes the account to all computers and then resolves the alert when that
            // succeeds.
            this.DistributeAndClose(true);
        }

        /// <summary>
        /// Resolve and distribute to all
        /// </summary>
        private void resolveAllToolStripContextMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same as the main menu distribution to all.
            this.DistributeAndClose(true);
        }
        #endregion

        #region Distribution panel control event handling

        /// <summary>
        /// Distribute to computer
        /// </summary>
        private void buttonDistributeComp_Click(object sender, EventArgs e)
        {
            // The Resolution tab button takes the same path as the single-computer menu item.
            this.DistributeAndClose(false);
        }

        /// <summary>
        /// Distribute to all
        /// </summary>
        private void buttonDistributeAll_Click(object sender, EventArgs e)
        {
            // The Resolution tab button takes the same path as the distribute-to-all menu item.
            this.DistributeAndClose(true);
        }

        /// <summary>
        /// Investigate
        /// </summary>
        private void buttonInvestigate_Click(object sender, EventArgs e)
        {
            // The Resolution tab button opens the same accounts dialog as the menu item.
            this.Investigate();
        }
        #endregion

        #region Resolve alert methods

        /// <summary>
        /// Resolve an alert
        /// </summary>
        private void Resolve()
        {
            // Stays null unless exactly one row is selected, so Resolve does nothing without a
            // selection.
            AlertNode nodeSelected = null;

            if (this.listViewAlerts.SelectedItems.Count == 1)
            {
                // The "no alerts" placeholder row has no Tag, so this cast yields null for it.
                nodeSelected = this.listViewAlerts.SelectedItems[0].Tag as AlertNode;
            }

            bool resolved = false;

            if (nodeSelected != null)
            {
                // Resolve the alert
                resolved = nodeSelected.Tag.Resolve(Resources.ResolveAlert);
            }

            // A successful resolve reloads the list without the refresh dialog, so the closed
            // alert drops out; otherwise only the cursor is restored.
            if (resolved)
            {
                this.Cursor = Cursors.WaitCursor;
                this.RefreshAlerts(false);
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Alert and MG state methods

        /// <summary>
        /// Refresh list of alerts
        /// </summary>
        private void RefreshAlerts(bool displayNotification)
        {
            // Captured before the dialog, so a cancelled dialog can turn duplicate removal off for
            // this refresh without changing the stored setting.
            bool removeFlag = this.removeNotDefinedDuplicates;
            SecureReferenceCommon.ExceptionWraper(delegate
            {
                // When displayNotification is false, the stored removeNotDefinedDuplicates value
                // is used without asking.
                if (displayNotification)
                {
                    SecureReferenceRefreshNotification refDialog = new SecureReferenceRefreshNotification();
                    refDialog.StartPosition = FormStartPosition.CenterParent;

                    DialogResult dialogResult = refDialog.ShowDialog(this);

                    // Any result other than OK makes this refresh keep all duplicates, whatever
                    // the stored flag says.
                    if (dialogResult != DialogResult.OK)
                    {
                        removeFlag = false;
                    }
                    else
                    {
                        // The accepted choice is stored, so later refreshes that skip the dialog
                        // reuse it.
                        this.removeNotDefinedDuplicates = refDialog.GetRemoveFlag();
                        removeFlag = this.removeNotDefinedDuplicates;
                    }

                    // Read for every dialog result, so unticking the notification box hides the
                    // dialog from later refreshes even if this one was cancelled.
                    displayRefreshNotification = refDialog.GetNotificationFlag();

                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here.
                    refDialog.Dispose();
                }

                // RefreshAlerts returns at once; the list changes only when the worker thread's
                // Invoke runs RefreshAlertsWorker on the UI thread.
                StartWorkAndRun(
                    delegate
                    {
                        // Uses the captured local, not the field, so the value chosen in the
                        // dialog above is the one passed to the query.
                        RefreshAlertsWorker(removeFlag);
                    });
            }, this, this.mg, Resources.ErrorRefresh, null);
        }

        /// <summary>
        /// Refresh list of alerts - worker thread
        /// </summary>
        private void RefreshAlertsWorker(bool removeNotDefinedDuplicates)
        {
            // The lock guards the clear-and-fill of alertCache; UpdateControlsState reads the
            // cache without it, and both run on the UI thread.
            lock (alertCacheLock)
            {
                // A new query object is made for each refresh and bound to the current connection.
                SecureReferenceAlert secureReferenceAlertObject = new SecureReferenceAlert(this.mg);
                // The flag decides whether duplicate alerts whose rule id is NotDefined are
                // dropped from the result.
                IList<SecureReferenceMonitoringAlert> alerts = secureReferenceAlertObject.GetAll(removeNotDefinedDuplicates);

                // The cache is cleared only after GetAll returns, so a query that throws leaves
                // the previous list in place.
                this.alertCache.Clear();
                foreach (SecureReferenceMonitoringAlert alert in alerts)
                {
                    // Each row shows the alert's display name; the AlertNode constructor throws on
                    // a null name or alert.
                    AlertNode importantAlert = new AlertNode(alert.GetDisplayName(), alert);
                    this.alertCache.Add(importantAlert);
                }
            }

            // Update UI
            this.UpdateControlsState(true, false);
            // UpdateControlsState also sets Default; setting it again here covers a wrapper that
            // exits early.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Start working and when queued thread is ready start event or callback
        /// </summary>
        /// <param name="method">Method to execute when worker thread is ready</param>
        private void StartWorkAndRun(EventHandler method)
        {
            // Start worker threads
            this.startBackgroundWork = new Thread(new ParameterizedThreadStart(this.StartWorkThread));
            // A background thread does not keep the process alive, so ending the program does not
            // wait for a refresh that is still running.
            this.startBackgroundWork.IsBackground = true;
            // The delegate is passed as the thread's start argument and cast back in
            // StartWorkThreadInner.
            this.startBackgroundWork.Start(method);
        }

        /// <summary>
        /// Start working worker thread
        /// </summary>
        private void StartWorkThread(object o)
        {
            // The finally sets workerDoneEvent on every way out, a rethrow included, so a waiting
            // disconnect or close is released.
            try
            {
                try 
                {
                    this.StartWorkThreadInner(o);
                }
                catch (System.TimeoutException)
                {
                    // A timeout gets one retry; a second timeout leaves the thread as an
                    // exception.
                    this.StartWorkThreadInner(o);
                }
                catch (InconsistentDataException)
                {
                    // Inconsistent data likewise gets one retry, and a second failure propagates.
                    this.StartWorkThreadInner(o);
                }
                catch (Microsoft.EnterpriseManagement.Common.ServerDisconnectedException)
                {
                    // A group that reconnected on its own gets its second chance at once.
                    if (this.mg != null)
                    {
                        // The group reconnects only when it reports itself disconnected; if
                        // Reconnect leaves it still disconnected, the original exception is
                        // rethrown.
                        if (!this.mg.IsConnected)
                        {
                            this.mg.Reconnect();
                            if (!this.mg.IsConnected)
                            {
                                // A bare throw keeps the original exception and stack trace.
                                throw;
                            }
                        }
                        // When mg is null, this catch ends without a retry and the thread exits
                        // with no error raised.
                        StartWorkThreadInner(o);
                    }
                }
            }
            finally
            {
                // Setting the event here balances the Reset in StartWorkThreadInner, even when the
                // retry itself failed.
                this.workerDoneEvent.Set();
            }
        }

        /// <summary>
        /// Start working worker thread
        /// </summary>
        private void StartWorkThreadInner(object o)
        {
            // Anything that is not an EventHandler is ignored, and then the event is not reset at
            // all.
            EventHandler method = o as EventHandler;
            // The event is reset before the work runs, so a StopWorkThread waiting now blocks
            // until the finally in StartWorkThread sets it again.
            if (method != null)
            {
                // Mark work as in progress
                this.workerDoneEvent.Reset();

                // Start executing delegate
                MethodInvoker del = delegate()
                {
                    // The handler receives the form as sender and null arguments.
                    method(this, null);
                };

                // Invoke blocks this thread until the delegate has finished on the UI thread, so
                // the event stays reset for the whole run of the work.
                this.Invoke(del);
            }
        }
        #endregion

        #region Connect and disconnect methods

        /// <summary>
        /// Stop and go to connect
        /// </summary>
        private void DoConnect()
        {
            // Connect returns OK only when a group is connected and a refresh has been started.
            DialogResult retValue = this.Connect();
            if (DialogResult.OK == retValue)
            {
                // Only an OK result enables Disconnect; Abort, No or Cancel leave the menu as it
                // was.
                this.disconnectToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Connect to the OM by displaying the connect dialog and kicking off a background worker to connect to OM. 
        /// If successfull, the background worker calls function to populate the Groups list view.
        /// </summary>
        private DialogResult Connect()
        {
            // Check if we are opening a new connection
            if (this.mg != null)
            {
                // Loose changes
                MessageBoxOptions options = SecureReferenceCommon.GetEnforcedMessageBoxOptionsFromParent(this);
                // The default button is No (Button2), so pressing Enter keeps the current
                // connection.
                DialogResult dlgConfirmResult = MessageBox.Show(this,
                            Resources.ConnectDropChangesConfirmation,
                            Resources.ToolTitle,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, 
                            MessageBoxDefaultButton.Button2, options);

                // Returning No leaves mg, the list and the menus unchanged.
                if (DialogResult.No == dlgConfirmResult)
                {
                    // DoConnect sees a result other than OK and does not touch the Disconnect
                    // item.
                    return dlgConfirmResult;
                }
            }

            // These locals carry the dialog result out of the anonymous method, because a return
            // inside it only leaves the delegate.
            bool forwardReturn = false;
            DialogResult forwardResults = DialogResult.OK;

            SecureReferenceCommon.ExceptionWraper(delegate
            {
                // The using block disposes the connect dialog after its ManagementGroup has been
                // taken.
                using (SecureReferenceConnectForm connectDlg = new SecureReferenceConnectForm(this.useLocalHost))
                {
                    connectDlg.StartPosition = FormStartPosition.CenterParent;

                    // The local host path shows no dialog and connects at once on the UI thread.
                    if (this.useLocalHost)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // ConnectWorker runs synchronously here, so the wait cursor stays until
                        // RefreshAlerts finishes.
                        connectDlg.ConnectWorker();
                    }
                    else
                    {
                        DialogResult dialogResult = connectDlg.ShowDialog(this);

                        // Cancelling skips the assignment below, so any previous connection is
                        // kept.
                        if (dialogResult != DialogResult.OK)
                        {
                            forwardReturn = true;
                            forwardResults = dialogResult;
                            // Leaves only the delegate; the checks after the wrapper decide what
                            // Connect returns.
                            return;
                        }
                    }

                    // Connect result handling
                    this.mg = connectDlg.ManagementGroup;
                }
            }, this, this.mg);
            // Cleared whether the local attempt worked or not, so every later Connect shows the
            // dialog.
            this.useLocalHost = false;

            // Checked before forwardReturn, so cancelling the very first dialog returns Abort,
            // while cancelling with a live connection returns Cancel and keeps it.
            if (this.mg == null)
            {
                return DialogResult.Abort;
            }

            // Forward the dialog result to the caller
            if (forwardReturn)
            {
                // Only reached when a connection already existed and the dialog was not accepted.
                return forwardResults;
            }

            // Show wait cursor, refresh data and displey them
            this.Cursor = Cursors.WaitCursor;
            // Starts the refresh with the optional dialog; the list fills when the worker
            // finishes.
            this.RefreshAlerts(displayRefreshNotification);
            return DialogResult.OK;
        }

        /// <summary>
        /// Disconnect and update UI
        /// </summary>
        private void Disconnect()
        {
            // Disconnect on main thread
            this.WaitStopWorkerAndRun(
                delegate
                {
                    // Runs on the UI thread only after any queued refresh has set workerDoneEvent.
                    DisconnectImpl();
                    // With mg now null and stopBackgroundWork cleared, this clears the list and
                    // leaves only Connect and Exit enabled.
                    this.UpdateControlsState(false, false);
                    // closeFormForce is set here when a close was asked for while this disconnect
                    // was pending.
                    if (this.closeFormForce)
                    {
                        // This Close passes Exiting at once because closeFormForce is already
                        // true.
                        this.Close();
                    }
                });
        }
        #endregion

        #region Form closing

        /// <summary>
        /// MenuBar exit
        /// </summary>
        private void Exit()
        {
            // Stop operation
            this.closeFormForce = true;
            // Sets the form's result before closing; the close itself is not held up by any
            // running worker.
            this.DialogResult = DialogResult.OK;
            // Exiting returns at once for this close, because closeFormForce was set just before.
            this.Close();
        }

        /// <summary>
        /// Disconnect from MG and close Secure Reference Helper
        /// </summary>
        private void Exiting(FormClosingEventArgs e)
        {
            // Covers Exit and the second Close issued by a stop worker; both set the flag first.
            if (this.closeFormForce)
            {
                return;
            }

            // A pending disconnect closes the form once it is done, so this close waits for it.
            if (this.stopBackgroundWork != null)
            {
                // The pending disconnect delegate calls Close once it sees the flag, so this close
                // is cancelled and finished there.
                this.closeFormForce = true;
                e.Cancel = true;
                return;
            }

            // The first ordinary close is always cancelled and repeated by the stop worker once
            // any refresh has finished.
            e.Cancel = true;
            this.WaitStopWorkerAndRun(
                delegate
                {
                    // Set before Close, so the re-entered Exiting returns without cancelling
                    // again.
                    this.closeFormForce = true;
                    this.Close();
                });
        }

        /// <summary>
        /// Starts worker thread for shutdown
        /// </summary>
        /// <param name="method">Method to execute when worker thread is ready</param>
        private void WaitStopWorkerAndRun(EventHandler method)
        {
            // Start worker threads
            this.stopBackgroundWork = new Thread(new ParameterizedThreadStart(this.StopWorkThread));
            // A background thread, so a stuck wait does not keep the process running after the
            // form is gone.
            this.stopBackgroundWork.IsBackground = true;
            // stopBackgroundWork is set before this call, so UpdateControlsState sees pending work
            // and disables the main menu and all commands.
            this.UpdateControlsState(false, false);
            // The delegate is passed as the thread argument and run later on the UI thread.
            this.stopBackgroundWork.Start(method);
        }

        /// <summary>
        /// Stop working worker thread
        /// </summary>
        private void StopWorkThread(object o)
        {
            // The AutoResetEvent starts signalled, so with no refresh running this returns at
            // once; the wait also clears the signal.
            workerDoneEvent.WaitOne();

            // A non-EventHandler argument makes the thread exit without setting the event again.
            EventHandler method = o as EventHandler;
            if (method != null)
            {
                MethodInvoker del = delegate()
                {
                    // Runs the disconnect or close step on the UI thread.
                    method(this, null);
                    // Sets the event again after the step, so a later stop worker is not left
                    // waiting for ever.
                    workerDoneEvent.Set();
                };

                // Invoke blocks this thread until the step has finished on the UI thread.
                this.Invoke(del);
            }
        }

        /// <summary>
        /// Disconnect and clean locals
        /// </summary>
        private void DisconnectImpl()
        {
            // Reset state
            this.mg = null;
            // Clears the rows at once; alertCache keeps its entries until the next refresh.
            this.listViewAlerts.Items.Clear();
            this.tabControlDetails.Enabled = false;
            // Disconnect stays disabled until a later Connect returns OK.
            this.disconnectToolStripMenuItem.Enabled = false;

            // Clearing this ends the pending state: UpdateControlsState re-enables Connect and
            // Exit, and Exiting no longer treats a disconnect as pending.
            this.stopBackgroundWork = null;
        }
        #endregion

        #region Investigate alert

        /// <summary>
        /// Investigate
        /// </summary>
        private DialogResult Investigate()
        {
            AlertNode nodeSelected = null;

            // At most one row can be selected, since the alert list does not allow multiple
            // selection.
            if (this.listViewAlerts.SelectedItems.Count == 1)
            {
                nodeSelected = this.listViewAlerts.SelectedItems[0].Tag as AlertNode;
            }

            // Returns Cancel when nothing, or only the placeholder row, is selected.
            if (nodeSelected == null)
            {
                return DialogResult.Cancel;
            }

            // Locals pass the dialog result out of the wrapper delegate.
            bool forwardReturn = false;
            DialogResult forwardResults = DialogResult.OK;
            SecureReferenceCommon.ExceptionWraper(delegate
            {
                // The accounts dialog works on the selected alert.
                SecureReferenceAccountsForm formAccounts = new SecureReferenceAccountsForm(nodeSelected.Tag);
                formAccounts.StartPosition = FormStartPosition.CenterParent;
                // Shown modally with this form as owner, so the main window is blocked until it
                // closes.
                DialogResult dialogResult = formAccounts.ShowDialog(this);
                // The dialog is disposed on every result.
                formAccounts.Dispose();

                // Only a result other than OK is passed on; OK ends with an OK result and nothing
                // else done.
                if (dialogResult != DialogResult.OK)
                {
                    forwardReturn = true;
                    forwardResults = dialogResult;
                    return;
                }
            }, this, this.mg);

            if (forwardReturn)
            {
                // Yes from the accounts dialog means the alert should be resolved now.
                if (DialogResult.Yes == forwardResults)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Resolve reloads the list when it succeeds, and the next line then reapplies
                    // the command state.
                    this.Resolve();
                    this.UpdateControlsState(true, false);
                    return DialogResult.OK;
                }

                // Other results such as Cancel are returned unchanged.
                return forwardResults;
            }

            return DialogResult.OK;
        }
        #endregion

        #region Distrubute and resolve methods

        /// <summary>
        /// Main Gestalt to resolve, distribute and change states
        /// </summary>
        private void DistributeAndClose(bool toAll)
        {
            // The same single-row rule as Resolve and Investigate.
            AlertNode nodeSelected = null;

            if (this.listViewAlerts.SelectedItems.Count == 1)
            {
                nodeSelected = this.listViewAlerts.SelectedItems[0].Tag as AlertNode;
            }

            // With no real alert selected, the command does nothing and shows no message.
            if (nodeSelected == null)
            {
                return;
            }

            // Set to true only by a Distribute call that reports success.
            bool closeAlerts = false;
            SecureReferenceCommon.ExceptionWraper(delegate
            {
                // Stays false when there is no account row, no account, or no approved list, and
                // that leads to the error message below.
                bool invokeFlagEncountered = false;

                SecureReferenceMonitoringAlert check = nodeSelected.Tag;

                // Show window with accounts to pick one
                if (this.listViewAccounts.Items.Count > 0)
                {
                    // Only the first account row is used; the list holds the accounts loaded when
                    // the Profile or Resolution tab was last shown for the selected alert.
                    ListAccountView.AccountNode item = this.listViewAccounts.Items[0].Tag as ListAccountView.AccountNode;
                    // The account row's Tag carries the secure data item that is distributed.
                    MonitoringSecureData accountSelected = item.Tag;
                    if (accountSelected != null)
                    {
                        if (toAll)
                        {
                            // Distribution to all passes no health service list.
                            closeAlerts = check.Distribute(accountSelected, SecureReferenceMonitoringAlert.DistributionType.All, null);
                            invokeFlagEncountered = true;
                        }
                        else
                        {
                            IApprovedHealthServicesForDistribution<PartialMonitoringObject> result = null;
                            // Uses the account's own management group, reconnecting it if needed,
                            // not the form's mg.
                            ManagementGroup grp = accountSelected.ManagementGroup;
                            if (!grp.IsConnected)
                            {   
                                grp.Reconnect();
                            }
                            // Asks the group which health services are approved for this account;
                            // that list becomes the target of the distribution.
                            result = grp.GetApprovedHealthServicesForDistribution<PartialMonitoringObject>(accountSelected);
                            // A null result skips distribution and leads to the error message.
                            if (result != null)
                            {
                                // Distributes to exactly the health services returned above.
                                closeAlerts = check.Distribute(accountSelected, SecureReferenceMonitoringAlert.DistributionType.Specified, result.HealthServices);
                                invokeFlagEncountered = true;
                            }
                        }
                    }
                }

                if (!invokeFlagEncountered)
                {
                    // Shows the UnableToInvestigate resource text as the error.
                    SecureReferenceCommon.DisplayErrorMessage(this, Resources.UnableToInvestigate, null);
                }
            }, this, this.mg);

            // Only a successful distribution resolves the alert; a failed one leaves it open.
            if (closeAlerts)
            {
                this.Cursor = Cursors.WaitCursor;
                // Resolve reloads the list on success, and UpdateControlsState then reapplies the
                // command state.
                this.Resolve();
                this.UpdateControlsState(true, false);
            }
        }
        #endregion

        #region Control as a view methods

        /// <summary>
        /// Update controls enable / disable state
        /// </summary>
        /// <param name="updateAlertListFromCache">Flag to update alert list</param>
        /// <param name="updateAlertTabFromCache">Flag to reload tab contents</param>
        private void UpdateControlsState(bool updateAlertListFromCache, bool updateAlertTabFromCache)
        {
            // The row to reselect is kept aside and selected only after stopUIEventProcessing is
            // cleared, so its selection event fires and loads that alert's tab.
            ListViewItem lastSelected = null;
            // Stops ItemSelectionChanged, Resize and the tab change handler from re-entering this
            // method while the list and tabs are rebuilt.
            this.stopUIEventProcessing = true;
            SecureReferenceCommon.ExceptionWraper(delegate
            {
                // A timed-out group is reconnected before any query below uses it.
                if (this.mg != null && !this.mg.IsConnected)
                {
                    // Reconnect in case of timeout to refresh topology
                    this.mg.Reconnect();
                }

                /////////////////
                // Process MG alert list update
                AlertNode selectedNode = null;
                // The selected alert is read before the list is cleared, so it can be found again
                // after the rebuild.
                if (this.listViewAlerts.SelectedItems.Count == 1)
                {
                    selectedNode = this.listViewAlerts.SelectedItems[0].Tag as AlertNode;
                }

                // Refresh list
                if (updateAlertListFromCache)
                {
                    this.listViewAlerts.Items.Clear();
                    List<ListViewItem> resultList = new List<ListViewItem>();
                    // Reads alertCache without the lock; it is only changed on the UI thread by
                    // RefreshAlertsWorker.
                    foreach (AlertNode alert in this.alertCache)
                    {
                        ListViewItem listItem = new ListViewItem(alert.DisplayName);
                        listItem.Tag = alert;
                        resultList.Add(listItem);
                    }

                    // An empty cache shows a placeholder text row in place of alerts.
                    if (resultList.Count != 0)
                    {
                        this.listViewAlerts.Items.AddRange(resultList.ToArray());
                    }
                    else
                    {
                        // The placeholder has no Tag, so the selection handler deselects it when
                        // it is clicked.
                        this.listViewAlerts.Items.Add(Resources.NoSecureReferenceAlerts);
                        // Clearing the node disables the alert commands and skips reselection
                        // below.
                        selectedNode = null;
                    }

                    if (selectedNode != null)
                    {
                        foreach (ListViewItem item in this.listViewAlerts.Items)
                        {
                            AlertNode nodeSelected = item.Tag as AlertNode;
                            if (nodeSelected != null)
                            {
                                // Equals compares alert ids, so a new node from a reload matches
                                // the previously selected one.
                                if (selectedNode.Equals(nodeSelected))
                                {
                                    // Clears the old selection; the matching row is selected at
                                    // the very end, once events are allowed again.
                                    this.listViewAlerts.SelectedItems.Clear();
                                    lastSelected = item;
                                    break;
                                }
                            }
                        }
                    }
                }

                /////////////////
                // Process MG alert details update
                TabPage tabSelectedPage = null;
                // Tab content is reloaded only when asked for, so list-only updates leave the
                // shown tab as it is and disable the distribute buttons.
                if (updateAlertTabFromCache)
                {
                    tabSelectedPage = this.tabControlDetails.SelectedTab;
                }

                // Tab loading needs both a reload request and a selected alert.
                if (updateAlertTabFromCache && selectedNode != null)
                {
                    // Update profile
                    IList<SecureReferenceProfile> listProfiles = selectedNode.Tag.GetProfiles();

                    // The Resolution tab loads profiles and accounts and sets the buttons from the
                    // alert's rule id.
                    if (tabPageResolution == tabSelectedPage)
                    {
                        // Add to profile list
                        this.PopulateListProfiles(selectedNode.Tag);

                        // The distribute commands take the account from the account list, so it
                        // must hold this alert's account
                        this.PopulateListAccounts(selectedNode.Tag);

                        // Update buttons for distribution
                        Guid notGuid = selectedNode.Tag.GetAlertRuleId();
                        // A NotFound rule id shows all three buttons and narrows the text box to
                        // 600, so it ends at x 603, left of the button column at x 630.
                        if (new Guid(SecureReferenceGlobal.NotFound) == notGuid)
                        {
                            // Not found
                            this.buttonDistributeComp.Visible = true;
                            this.buttonDistributeAll.Visible = true;
                            this.buttonInvestigate.Visible = true;

                            Size regionSize = this.textBoxResolution.Size;
                            regionSize.Width = 600;
                            this.textBoxResolution.Size = regionSize;
                            this.textBoxResolution.Text = Resources.LabelNotFound;
                        }
                        else if (new Guid(SecureReferenceGlobal.NotDefined) == notGuid)
                        {
                            // Not defined - do not distrubute
                            this.buttonDistributeComp.Visible = false;
                            this.buttonDistributeAll.Visible = false;
                            this.buttonInvestigate.Visible = false;

                            Size regionSize = this.textBoxResolution.Size;
                            // A NotDefined rule id hides the buttons; width 770 matches the
                            // profile list and covers the empty button column.
                            regionSize.Width = 770;
                            this.textBoxResolution.Size = regionSize;
                            this.textBoxResolution.Text = Resources.LabelNotDefined;
                        }
                    }

                    // The Profile tab shows only the first profile and its accounts.
                    if (tabPageProfile == tabSelectedPage)
                    {
                        // Check if profile exists
                        bool profileExists = true;

                        // A null list, a null first entry or a null profile object all count as a
                        // deleted profile.
                        if (listProfiles == null)
                        {
                            profileExists = false;
                        }
                        else if (listProfiles[0] == null)
                        {
                            profileExists = false;
                        }
                        else if (listProfiles[0].GetProfile() == null)
                        {
                            profileExists = false;
                        }

                        if (profileExists)
                        {
                            // The profile fields come from the first entry, and the account list
                            // is then filled for the same alert.
                            this.textBoxName.Text = listProfiles[0].DisplayName;
                            this.textBoxDescription.Text = listProfiles[0].Description;
                            this.textBoxMPName.Text = listProfiles[0].ManagementPackName;

                            // Add to account list
                            this.PopulateListAccounts(selectedNode.Tag);
                        }
                        else
                        {
                            // Profile was deleted
                            // Ask user to close the Alert
                            MessageBoxOptions options = SecureReferenceCommon.GetEnforcedMessageBoxOptionsFromParent(this);
                            // Default is Yes (Button1), so Enter resolves the alert.
                            DialogResult dlgConfirmResult = MessageBox.Show(this,
                                        Resources.CloseAlertForDeletedProfileConfirmation,
                                        Resources.ToolTitle,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1, options);

                            this.textBoxName.Text = Resources.DisplayNameEmpty;
                            this.textBoxDescription.Text = Resources.DescriptionEmpty;
                            this.textBoxMPName.Text = Resources.MPNameEmpty;
                            // Emptying the account list also leaves the distribute commands with
                            // no account to use.
                            this.listViewAccounts.Items.Clear();

                            if (DialogResult.Yes == dlgConfirmResult)
                            {
                                this.Cursor = Cursors.WaitCursor;
                                // Resolve the alert
                                this.Resolve();
                                // The list is emptied before the nested rebuild, so the resolved
                                // alert's row is gone at once.
                                this.listViewAlerts.Items.Clear();
                                this.listViewAlerts.SelectedItems.Clear();
                                selectedNode = null;
                                // The nested call rebuilds the list and commands; the return then
                                // leaves the wrapper delegate and skips the rest of this pass.
                                this.UpdateControlsState(true, false);
                                return;
                            }
                        }
                    }

                    if (tabPageAlertProperties == tabSelectedPage)
                    {
                        // The properties pane reconnects the alert before reading its fields.
                        this.PopulateAlertPropertiesPane(selectedNode.Tag.GetAlert());

                        // Display Alert description part ~ actually display details
                        this.textBoxAlertDetails.Text = selectedNode.Tag.GetAlert().Description;
                    }

                    if (tabPageAlertHistory == tabSelectedPage)
                    {
                        // The history list is rebuilt from the server each time this tab is shown.
                        this.PopulateAlertHistoryPane(selectedNode.Tag.GetAlert());
                    }

                    if (tabPageAlertContext == tabSelectedPage)
                    {
                        // The Uri constructor needs an absolute address, so the string from GetUrl
                        // has to be one.
                        Uri uri = new Uri(selectedNode.Tag.GetUrl(mg));

                        // Navigate to the alert context
                        this.webBrowserEvent.Tag = uri;
                        // The Uri is kept in the browser's Tag as well as being loaded.
                        this.webBrowserEvent.Url = uri;
                    }
                }

                /////////////////
                // Process overall UI update
                bool connected = (null != this.mg);
                // Connected simply means mg is not null; a group that failed to reconnect still
                // counts.
                if (connected)
                {
                    // Display management group name in title
                    string mask = Resources.ConnectedTitleMask;
                    // The title mask is formatted with the invariant culture around the adjusted
                    // group name.
                    this.Text = string.Format(CultureInfo.InvariantCulture, mask,
                            SecureReferenceCommon.AdjustDisplayName(this.mg.Name));

                    // Set menu context menu
                    this.listViewAlerts.ContextMenuStrip = this.contextMenuListView;
                }
                else
                {
                    // When disconnected, the rows and the context menu go away, so right-clicking
                    // shows nothing.
                    this.Text = Resources.DisconnectedTitleMask;
                    this.listViewAlerts.Items.Clear();
                    this.listViewAlerts.ContextMenuStrip = null;
                }

                // True from WaitStopWorkerAndRun until DisconnectImpl clears it; the close path
                // never clears it.
                bool bkWork = (null != this.stopBackgroundWork);
                // Every alert command starts from this value: connected and no stop work pending.
                bool bkWorkAndConnected = (connected && !bkWork);

                // Update main menu
                this.menuStrip.Enabled = !bkWork;

                // File
                this.connectToolStripMenuItem.Enabled = !bkWork;
                // Disconnect is offered only while connected and idle.
                this.disconnectToolStripMenuItem.Enabled = bkWorkAndConnected;
                this.exitToolStripMenuItem.Enabled = !bkWork;

                // Action
                this.actionToolStripMenuItem.Enabled = bkWorkAndConnected;
                this.refreshToolStripMenuItem.Enabled = bkWorkAndConnected;
                this.resolveToolStripMenuItem.Enabled = bkWorkAndConnected;
                // Each command follows one pattern: start from bkWorkAndConnected, then switch off
                // with no alert selected; distribution and investigate also switch off for a
                // NotDefined rule id. Example: connected, idle, NotDefined alert selected gives
                // only Refresh and Close Alert.
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.resolveToolStripMenuItem.Enabled = false;
                }

                this.investigateToolStripMenuItem.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.investigateToolStripMenuItem.Enabled = false;
                }
                if (selectedNode != null)
                {
                    // NotDefined alerts can still be closed but not investigated.
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.investigateToolStripMenuItem.Enabled = false;
                    }
                }

                this.resolveAutoToolStripMenuItem.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.resolveAutoToolStripMenuItem.Enabled = false;
                }
                if (selectedNode != null)
                {
                    // The single-computer distribution is likewise refused for NotDefined alerts.
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.resolveAutoToolStripMenuItem.Enabled = false;
                    }
                }

                this.resolveAllToolStripMenuItem.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.resolveAllToolStripMenuItem.Enabled = false;
                }
                if (selectedNode != null)
                {
                    // Distribution to all is likewise refused for NotDefined alerts.
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.resolveAllToolStripMenuItem.Enabled = false;
                    }
                }

                // Update context menu
                this.contextMenuListView.Enabled = bkWorkAndConnected;
                // The context menu items follow exactly the same rules as the main menu items
                // above.
                this.refreshToolStripContextMenuItem.Enabled = bkWorkAndConnected;
                this.resolveToolStripContextMenuItem.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.resolveToolStripContextMenuItem.Enabled = false;
                }

                this.investigateToolStripContextMenuItem.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.investigateToolStripContextMenuItem.Enabled = false;
                }
                if (selectedNode != null)
                {
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.investigateToolStripContextMenuItem.Enabled = false;
                    }
                }

                this.resolveAutoToolStripContextMenuItem.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.resolveAutoToolStripContextMenuItem.Enabled = false;
                }
                if (selectedNode != null)
                {
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.resolveAutoToolStripContextMenuItem.Enabled = false;
                    }
                }
                
                this.resolveAllToolStripContextMenuItem.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.resolveAllToolStripContextMenuItem.Enabled = false;
                }
                if (selectedNode != null)
                {
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.resolveAllToolStripContextMenuItem.Enabled = false;
                    }
                }

                this.buttonDistributeAll.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.buttonDistributeAll.Enabled = false;
                }
                // The buttons also need the Resolution tab to be the page just reloaded;
                // tabSelectedPage is null on list-only updates, so those disable them.
                if (tabSelectedPage == null || tabPageResolution != tabSelectedPage)
                {
                    // Resolution was not shown
                    this.buttonDistributeAll.Enabled = false;
                }
                if (selectedNode != null)
                {
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.buttonDistributeAll.Enabled = false;
                    }
                }
                
                this.buttonDistributeComp.Enabled = bkWorkAndConnected;
                if (bkWorkAndConnected && selectedNode == null)
                {
                    this.buttonDistributeComp.Enabled = false;
                }
                // The same Resolution tab rule as for the distribute-to-all button.
                if (tabSelectedPage == null || tabPageResolution != tabSelectedPage)
                {
                    // Resolution was not shown
                    this.buttonDistributeComp.Enabled = false;
                }
                if (selectedNode != null)
                {
                    if (bkWorkAndConnected && new Guid(SecureReferenceGlobal.NotDefined) == selectedNode.Tag.GetAlertRuleId())
                    {
                        this.buttonDistributeComp.Enabled = false;
                    }
                }

                // Update details
                bool enableDetails = (bkWorkAndConnected && (this.listViewAlerts.SelectedItems.Count == 1));
                // The details tabs are shown only while connected, idle and with one row selected.
                this.tabControlDetails.Enabled = enableDetails;
                this.tabControlDetails.Visible = enableDetails;

                this.Cursor = Cursors.Default;
            }, this, this.mg);
            // Cleared after the wrapper returns, so the reselection below raises its normal
            // selection event.
            this.stopUIEventProcessing = false;
            if (lastSelected != null)
            {
                // Selecting here fires ItemSelectionChanged, which arranges the tabs and loads the
                // first one for the restored alert.
                lastSelected.Selected = true;
            }
        }
        #endregion

        #region Control event handling - as a view (M-V-C) methods

        /// <summary>
        /// Checks if form was initialized and refreshes the output
        /// </summary>
        private void SecureReference_Resize(object sender, System.EventArgs e)
        {
            // Resizing during a rebuild is ignored.
            if (stopUIEventProcessing)
            {
                return;
            }

            // Fits the column width to its header text.
            this.listViewAlerts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        /// <summary>
        /// After alert is selected display available tabs
        /// </summary>
        private void listViewAlerts_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            // Check if we are updating list
            if (this.stopUIEventProcessing)
            {
                // Selection changes made while the list is being rebuilt are ignored;
                // UpdateControlsState does its own reselection.
                return;
            }

            // Check if some of the alerts items are selected
            if (this.listViewAlerts.SelectedItems.Count != 0)
            {
                // Fragile code to see if alert has been selected
                if (this.listViewAlerts.SelectedItems[0].Tag != null)
                {
                    AlertNode node = e.Item.Tag as AlertNode;

                    // Only real alert rows reshape the tabs; other rows go straight to the tab
                    // reset below.
                    if (node != null)
                    {
                        // Make layout adjustments after there is a change of selection
                        IList<SecureReferenceProfile> listProfiles = node.Tag.GetProfiles();

                        // A null profile list is treated as a deleted profile.
                        if (listProfiles != null)
                        {
                            // Resolution is always placed first; ShowTabPage leaves it where it is
                            // if it is already shown.
                            this.ShowTabPage(tabPageResolution, 0);

                            // The Profile tab appears only for exactly one profile; for example,
                            // two profiles show both in the Resolution list but no Profile tab.
                            if (1 == listProfiles.Count)
                            {
                                this.ShowTabPage(tabPageProfile, 1);
                            }
                            else
                            {
                                this.HideTabPage(tabPageProfile);
                            }
                        }
                        else
                        {
                            // Profile was deleted
                            this.HideTabPage(tabPageProfile);
                            // With no profiles, both tabs are removed and focus goes back to the
                            // list.
                            this.HideTabPage(tabPageResolution);
                            this.listViewAlerts.Focus();
                        }
                    }

                    // Changing the index raises SelectedIndexChanged, which loads that tab; the
                    // explicit call below also loads it when index 0 was already selected.
                    this.tabControlDetails.SelectedIndex = 0;
                    // true for the tab flag makes the Resolution content and its buttons load for
                    // the new selection.
                    this.UpdateControlsState(false, true);
                    return;
                }

                // A selected row without a Tag (the placeholder) is deselected, and HideSelection
                // keeps it from looking highlighted.
                this.listViewAlerts.HideSelection = true;
                // Deselecting raises this handler again with no selection, and that pass disables
                // the commands.
                this.listViewAlerts.SelectedItems[0].Selected = false;
                return;
            }

            // Ensure that buttons are disabled
            this.UpdateControlsState(false, false);
        }

        /// <summary>
        /// Update details control state when selected tab changes
        /// </summary>
        private void tabControlDetails_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tab changes made during a rebuild are ignored.
            if (this.stopUIEventProcessing)
            {
                return;
            }

            // Loads the newly chosen tab for the selected alert.
            this.UpdateControlsState(false, true);
        }

        /// <summary>
        /// Change alert owner
        /// </summary>
        private void changeOwnerButton_Click(object sender, System.EventArgs e)
        {
            // An empty owner box is ignored.
            if (this.textBoxAlertOwner.Text != string.Empty)
            {
                if (this.listViewAlerts.SelectedItems.Count == 1)
                {
                    AlertNode nodeSelected = this.listViewAlerts.SelectedItems[0].Tag as AlertNode;
                    // The owner change is sent with the UpdateOwner resource text; the list and
                    // tabs are not refreshed afterwards.
                    nodeSelected.Tag.UpdateOwner(this.textBoxAlertOwner.Text, Resources.UpdateOwner);
                }
            }
        }
        #endregion
        
        #region Tab pane population methods

        /// <summary>
        /// Populate list of run as accounts
        /// </summary>
        private void PopulateListAccounts(SecureReferenceMonitoringAlert alert)
        {
            // A null account list hides the account area; a non-null list, even an empty one, is
            // shown.
            IList<MonitoringSecureData> monitoringSecureDataList = alert.GetAccounts();
            // A null account list hides the label and empties and hides the list, leaving the
            // profile fields visible.
            if (monitoringSecureDataList != null)
            {
                this.labelViewAccounts.Visible = true;
                this.listViewAccounts.Visible = true;

                // A new ListAccountView wrapper is made for each call over the same ListView, so
                // the rows are rebuilt each time.
                ListAccountView logicListAccountView = new ListAccountView(this.listViewAccounts);
                logicListAccountView.ListAccountView_Populate(monitoringSecureDataList);
                // The helper updates its own control state with this form as sender.
                logicListAccountView.UpdateControlsState_ListAccountView(this, null);
            }
            else
            {
                this.labelViewAccounts.Visible = false;
                this.listViewAccounts.Visible = false;
                this.listViewAccounts.Items.Clear();
            }
        }

        /// <summary>
        /// Populate list of profiles
        /// </summary>
        private void PopulateListProfiles(SecureReferenceMonitoringAlert alert)
        {
            // A null list hides the profile list; its old rows stay until the next fill.
            IList<SecureReferenceProfile> profiles = alert.GetProfiles();
            if (profiles != null)
            {
                this.listViewProfiles.Visible = true;
                // A new ListProfilesView wrapper fills the profile list for this alert.
                ListProfilesView logicListProfilesView = new ListProfilesView(this.listViewProfiles);
                logicListProfilesView.ListProfilesView_Populate(profiles);
                logicListProfilesView.UpdateControlsState_ListProfilesView(this, null);
            }
            else
            {
                this.listViewProfiles.Visible = false;
            }
        }

        /// <summary>
        /// Update alert properties pane
        /// </summary>
        private bool PopulateAlertPropertiesPane(MonitoringAlert alert)
        {
            // Reconnect if is needed to acquire object
            alert.Reconnect(alert.ManagementGroup);

            // Severity and priority are keys into the display text tables, so each value needs an
            // entry there.
            this.labelAlertSeverityContent.Text = SecureReferenceGlobal.severityTextTable[alert.Severity];
            this.labelAlertPriorityContent.Text = SecureReferenceGlobal.priorityTextTable[alert.Priority];
            this.labelAlertSourceContent.Text = alert.MonitoringObjectDisplayName;
            // The age is UtcNow minus TimeRaised, so TimeRaised is taken as UTC; an alert raised
            // 90 minutes ago gives a 1:30:00 span to FormatTimeSpan.
            this.labelAlertAgentContent.Text = SecureReferenceGlobal.FormatTimeSpan((DateTime.UtcNow - alert.TimeRaised));
            this.textBoxAlertOwner.Text = alert.Owner;
            this.textboxAlertTicketID.Text = alert.TicketId;

            // Need to use culture settings for converting to localized string
            this.labelAlertRepeatCountContent.Text = alert.RepeatCount.ToString(CultureInfo.CurrentCulture);

            // Hide repeat count for monitoring alerts
            this.labelAlertRepeatCountContent.Visible = !alert.IsMonitorAlert;
            // Both the repeat count header and its value are hidden for monitor alerts.
            this.labelAlertRepeatCountHeader.Visible = !alert.IsMonitorAlert;

            // Always true; the caller ignores the result.
            return true;
        }

        /// <summary>
        /// Populate alert history pane
        /// </summary>
        private bool PopulateAlertHistoryPane(MonitoringAlert alert)
        {
            // Items and groups are both cleared, so the previous alert's history does not mix in.
            this.listViewAlertHistory.Items.Clear();
            this.listViewAlertHistory.Groups.Clear();

            // Reconnect if is needed to acquire object
            alert.Reconnect(alert.ManagementGroup);

            // Each history record becomes one group holding one row.
            ReadOnlyCollection<MonitoringAlertHistory> historyCollection = alert.GetMonitoringAlertHistory();
            foreach (MonitoringAlertHistory history in historyCollection)
            {
                // The time is shown in local time with the current culture's short date and time
                // pattern ("g").
                string headerText = string.Format(CultureInfo.CurrentCulture, Resources.HistoryHeaderFormat,
                        history.TimeModified.ToLocalTime().ToString("g", CultureInfo.CurrentCulture),
                        history.ModifiedBy);

                // The group is created with the record id as key, and its Name is then replaced by
                // the header text.
                ListViewGroup group = this.listViewAlertHistory.Groups.Add(history.Id.ToString(), headerText);
                group.Header = headerText;
                group.HeaderAlignment = HorizontalAlignment.Left;
                group.Name = headerText;

                // The first column is left empty and the comments go into the second, wider
                // column.
                ListViewItem detailsItem = new ListViewItem();
                detailsItem.ImageKey = string.Empty;
                detailsItem.SubItems.Add(history.Comments);
                // The item is both put in the group and added to the list; a grouped item has to
                // be in the list to be shown.
                group.Items.Add(detailsItem);

                // Add item
                this.listViewAlertHistory.Items.Add(detailsItem);
            }

            // Always true; the caller ignores the result.
            return true;
        }
        #endregion

        #region Tab page hide and appear

        /// <summary>
        /// Hide tab page if it is not collapsed
        /// </summary>
        /// <returns>Returns true if tab page was removed</returns>
        private bool HideTabPage(TabPage tp)
        {
            // Removing a page that is not present is a no-op that returns false.
            if (this.tabControlDetails.TabPages.Contains(tp))
            {
                this.tabControlDetails.TabPages.Remove(tp);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Override helper method - show tab page at the end
        /// </summary>
        private void ShowTabPage(TabPage tp)
        {
            // Appends by passing the current page count as the index.
            ShowTabPage(tp, tabControlDetails.TabPages.Count);
        }

        /// <summary>
        /// Override helper method - show tab page only when not displayed before
        /// </summary>
        private void ShowTabPage(TabPage tp, int index)
        {
            // A page already shown stays where it is, even if a different index was asked for.
            if (this.tabControlDetails.TabPages.Contains(tp))
            {
                return;
            }

            this.InsertTabPage(tp, index);
        }

        /// <summary>
        /// Insert TabPage at specified position
        /// </summary>
        private void InsertTabPage(TabPage tabpage, int index)
        {
            // The index may equal TabCount, which means append; anything outside 0 to TabCount
            // throws before any change.
            if (index < 0 || index > this.tabControlDetails.TabCount)
            {
                throw new ArgumentException("Index out of Range.");
            }

            // The page is first appended at the end and then moved left one step at a time.
            this.tabControlDetails.TabPages.Add(tabpage);

            // Example: with four pages, inserting at 1 appends at index 4, then swaps to 3, 2 and
            // 1; an index of 4 needs no swap.
            if (index < this.tabControlDetails.TabCount - 1)
            {
                do
                {
                    // Each swap trades the page with its left neighbour until it reaches the
                    // target index.
                    this.SwapTabPages(tabpage, this.tabControlDetails.TabPages[this.tabControlDetails.TabPages.IndexOf(tabpage) - 1]);
                }
                while (this.tabControlDetails.TabPages.IndexOf(tabpage) != index);
            }
        }

        /// <summary>
        /// Swap tab pages
        /// </summary>
        private void SwapTabPages(TabPage tp1, TabPage tp2)
        {
            // Both pages must already be in the control, otherwise it throws.
            if (!this.tabControlDetails.TabPages.Contains(tp1) || !this.tabControlDetails.TabPages.Contains(tp2))
            {
                throw new ArgumentException("TabPages must be in the TabControls TabPageCollection.");
            }

            // Both indexes are read before either assignment, so the second assignment uses the
            // original position.
            int Index1 = this.tabControlDetails.TabPages.IndexOf(tp1);
            int Index2 = this.tabControlDetails.TabPages.IndexOf(tp2);
            this.tabControlDetails.TabPages[Index1] = tp2;
            this.tabControlDetails.TabPages[Index2] = tp1;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container for components such as the context menu; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem actionToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer;
        /// <summary>
        /// Set up in the designer for single selection and full-row select, which is what the
        /// checks on SelectedItems.Count == 1 rely on.
        /// </summary>
        private System.Windows.Forms.ListView listViewAlerts;
        private System.Windows.Forms.ColumnHeader headerViewAlertsItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resolveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Attached in the designer, then removed or restored by UpdateControlsState depending on
        /// the connection.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuListView;
        private System.Windows.Forms.ToolStripMenuItem resolveToolStripContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem investigateToolStripContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripContextMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem investigateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem resolveAutoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem resolveAutoToolStripContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resolveAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem resolveAllToolStripContextMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Holds five pages in designer order; the Resolution and Profile pages are removed and
        /// reinserted as the selection changes.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlDetails;
        private System.Windows.Forms.TabPage tabPageProfile;
        private System.Windows.Forms.Label labelViewAccounts;
        /// <summary>
        /// Distribution reads its account from the first row here, so its contents come from the
        /// last tab load.
        /// </summary>
        private System.Windows.Forms.ListView listViewAccounts;
        /// <summary>
        /// This column is zero width in the designer, so the account name appears as the first
        /// visible column.
        /// </summary>
        private System.Windows.Forms.ColumnHeader headerViewAccountsEmpty;
        private System.Windows.Forms.ColumnHeader headerViewAccountsItem;
        private System.Windows.Forms.ColumnHeader headerViewAccountsDescription;
        private System.Windows.Forms.ColumnHeader headerViewAccountsType;
        private System.Windows.Forms.TextBox textBoxMPName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelSelectMp;
        private System.Windows.Forms.TabPage tabPageResolution;
        private System.Windows.Forms.ListView listViewProfiles;
        private System.Windows.Forms.ColumnHeader headerViewProfilesItem;
        private System.Windows.Forms.TabPage tabPageAlertProperties;
        private System.Windows.Forms.TextBox textBoxAlertDetails;
        private System.Windows.Forms.TextBox textboxAlertTicketID;
        private System.Windows.Forms.TextBox textBoxAlertOwner;
        private System.Windows.Forms.Label labelAlertPriorityContent;
        private System.Windows.Forms.Label labelAlertPriorityHeader;
        private System.Windows.Forms.Label labelAlertRepeatCountContent;
        private System.Windows.Forms.Label labelAlertRepeatCountHeader;
        private System.Windows.Forms.Label labelAlertTicketIDHeader;
        private System.Windows.Forms.Button buttonAlertOwnerChange;
        private System.Windows.Forms.Label labelAlertOwnerHeader;
        private System.Windows.Forms.Label labelAlertAgentContent;
        private System.Windows.Forms.Label labelAlertSeverityContent;
        private System.Windows.Forms.LinkLabel labelAlertSourceContent;
        private System.Windows.Forms.Label labelAlertAgeHeader;
        private System.Windows.Forms.Label labelAlertSeverityHeader;
        private System.Windows.Forms.Label labelAlertSourceHeader;
        private System.Windows.Forms.TabPage tabPageAlertHistory;
        private System.Windows.Forms.ListView listViewAlertHistory;
        private System.Windows.Forms.ColumnHeader headerViewAlertHistorySpace;
        private System.Windows.Forms.ColumnHeader headerViewAlertHistoryContent;
        private System.Windows.Forms.TabPage tabPageAlertContext;
        private System.Windows.Forms.WebBrowser webBrowserEvent;
        private System.Windows.Forms.Button buttonDistributeAll;
        private System.Windows.Forms.Button buttonDistributeComp;
        /// <summary>
        /// Designer width 600; UpdateControlsState sets 600 or 770 depending on whether the
        /// distribute buttons are shown.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxResolution;
        private System.Windows.Forms.Button buttonInvestigate;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; other fields are left to the base
            // class.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base Form disposes the child controls and the window handle.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label labelTitle;
            System.Windows.Forms.PictureBox pictureBoxLine;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureReferenceHelper));
            this.textBoxResolution = new System.Windows.Forms.TextBox();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.resolveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.resolveAutoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resolveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.investigateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.listViewAlerts = new System.Windows.Forms.ListView();
            this.headerViewAlertsItem = new System.Windows.Forms.ColumnHeader();
            this.contextMenuListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.resolveToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.resolveAutoToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resolveAllToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.investigateToolStripContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlDetails = new System.Windows.Forms.TabControl();
            this.tabPageResolution = new System.Windows.Forms.TabPage();
            this.buttonInvestigate = new System.Windows.Forms.Button();
            this.buttonDistributeAll = new System.Windows.Forms.Button();
            this.buttonDistributeComp = new System.Windows.Forms.Button();
            this.listViewProfiles = new System.Windows.Forms.ListView();
            this.headerViewProfilesItem = new System.Windows.Forms.ColumnHeader();
            this.tabPageProfile = new System.Windows.Forms.TabPage();
            this.labelViewAccounts = new System.Windows.Forms.Label();
            this.listViewAccounts = new System.Windows.Forms.ListView();
            this.headerViewAccountsEmpty = new System.Windows.Forms.ColumnHeader();
            this.headerViewAccountsItem = new System.Windows.Forms.ColumnHeader();
            this.headerViewAccountsDescription = new System.Windows.Forms.ColumnHeader();
            this.headerViewAccountsType = new System.Windows.Forms.ColumnHeader();
            this.textBoxMPName = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelSelectMp = new System.Windows.Forms.Label();
            this.tabPageAlertProperties = new System.Windows.Forms.TabPage();
            this.textBoxAlertDetails = new System.Windows.Forms.TextBox();
            this.textboxAlertTicketID = new System.Windows.Forms.TextBox();
            this.textBoxAlertOwner = new System.Windows.Forms.TextBox();
            this.labelAlertPriorityContent = new System.Windows.Forms.Label();
            this.labelAlertPriorityHeader = new System.Windows.Forms.Label();
            this.labelAlertRepeatCountContent = new System.Windows.Forms.Label();
            this.labelAlertRepeatCountHeader = new System.Windows.Forms.Label();
            this.labelAlertTicketIDHeader = new System.Windows.Forms.Label();
            this.buttonAlertOwnerChange = new System.Windows.Forms.Button();
            this.labelAlertOwnerHeader = new System.Windows.Forms.Label();
            this.labelAlertAgentContent = new System.Windows.Forms.Label();
            this.labelAlertSeverityContent = new System.Windows.Forms.Label();
            this.labelAlertSourceContent = new System.Windows.Forms.LinkLabel();
            this.labelAlertAgeHeader = new System.Windows.Forms.Label();
            this.labelAlertSeverityHeader = new System.Windows.Forms.Label();
            this.labelAlertSourceHeader = new System.Windows.Forms.Label();
            this.tabPageAlertHistory = new System.Windows.Forms.TabPage();
            this.listViewAlertHistory = new System.Windows.Forms.ListView();
            this.headerViewAlertHistorySpace = new System.Windows.Forms.ColumnHeader();
            this.headerViewAlertHistoryContent = new System.Windows.Forms.ColumnHeader();
            this.tabPageAlertContext = new System.Windows.Forms.TabPage();
            this.webBrowserEvent = new System.Windows.Forms.WebBrowser();
            labelTitle = new System.Windows.Forms.Label();
            pictureBoxLine = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.Label labelName = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelDescription = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelAlertDetails = new System.Windows.Forms.Label();
            System.Windows.Forms.PictureBox pictureBoxLineAlertDetails = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.Label labelAlertDescription = new System.Windows.Forms.Label();
            System.Windows.Forms.PictureBox pictureBoxLineAlertDescription = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineAlertDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineAlertDescription)).BeginInit();
            this.menuStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.contextMenuListView.SuspendLayout();
            this.tabControlDetails.SuspendLayout();
            this.tabPageResolution.SuspendLayout();
            this.tabPageProfile.SuspendLayout();
            this.tabPageAlertProperties.SuspendLayout();
            this.tabPageAlertHistory.SuspendLayout();
            this.tabPageAlertContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            labelTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelTitle.Location = new System.Drawing.Point(11, 14);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new System.Drawing.Size(743, 13);
            labelTitle.TabIndex = 0;
            labelTitle.Text = "Run As profile’s general properties\r\n";
            // 
            // pictureBoxLine
            // 
            pictureBoxLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pictureBoxLine.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLine.Image")));
            pictureBoxLine.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            pictureBoxLine.Location = new System.Drawing.Point(14, 30);
            pictureBoxLine.Name = "pictureBoxLine";
            pictureBoxLine.Size = new System.Drawing.Size(743, 10);
            pictureBoxLine.TabIndex = 16;
            pictureBoxLine.TabStop = false;
            // 
            // labelName
            // 
            labelName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelName.AutoSize = true;
            labelName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            labelName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelName.Location = new System.Drawing.Point(11, 58);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(74, 13);
            labelName.TabIndex = 1;
            labelName.Text = "&Display name:";
            // 
            // labelDescription
            // 
            labelDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelDescription.AutoSize = true;
            labelDescription.Font = new System.Drawing.Font("Tahoma", 8.25F);
            labelDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelDescription.Location = new System.Drawing.Point(11, 112);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new System.Drawing.Size(113, 13);
            labelDescription.TabIndex = 3;
            labelDescription.Text = "De&scription (optional):";
            // 
            // labelAlertDetails
            // 
            labelAlertDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelAlertDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            labelAlertDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelAlertDetails.Location = new System.Drawing.Point(11, 14);
            labelAlertDetails.Name = "labelAlertDetails";
            labelAlertDetails.Size = new System.Drawing.Size(757, 13);
            labelAlertDetails.TabIndex = 0;
            labelAlertDetails.Text = "Key Details:";
            // 
            // pictureBoxLineAlertDetails
            // 
            pictureBoxLineAlertDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pictureBoxLineAlertDetails.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLineAlertDetails.Image")));
            pictureBoxLineAlertDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            pictureBoxLineAlertDetails.Location = new System.Drawing.Point(11, 30);
            pictureBoxLineAlertDetails.Name = "pictureBoxLineAlertDetails";
            pictureBoxLineAlertDetails.Size = new System.Drawing.Size(757, 13);
            pictureBoxLineAlertDetails.TabIndex = 31;
            pictureBoxLineAlertDetails.TabStop = false;
            // 
            // labelAlertDescription
            // 
            labelAlertDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelAlertDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            labelAlertDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelAlertDescription.Location = new System.Drawing.Point(11, 243);
            labelAlertDescription.Name = "labelAlertDescription";
            labelAlertDescription.Size = new System.Drawing.Size(757, 13);
            labelAlertDescription.TabIndex = 16;
            labelAlertDescription.Text = "Alert Description:";
            // 
            // pictureBoxLineAlertDescription
            // 
            pictureBoxLineAlertDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            pictureBoxLineAlertDescription.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLineAlertDescription.Image")));
            pictureBoxLineAlertDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            pictureBoxLineAlertDescription.Location = new System.Drawing.Point(11, 259);
            pictureBoxLineAlertDescription.Name = "pictureBoxLineAlertDescription";
            pictureBoxLineAlertDescription.Size = new System.Drawing.Size(757, 10);
            pictureBoxLineAlertDescription.TabIndex = 34;
            pictureBoxLineAlertDescription.TabStop = false;
            // 
            // textBoxResolution
            // 
            this.textBoxResolution.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxResolution.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxResolution.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxResolution.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBoxResolution.Location = new System.Drawing.Point(3, 91);
            this.textBoxResolution.Multiline = true;
            this.textBoxResolution.Name = "textBoxResolution";
            this.textBoxResolution.ReadOnly = true;
            this.textBoxResolution.Size = new System.Drawing.Size(600, 286);
            this.textBoxResolution.TabIndex = 1;
            this.textBoxResolution.Text = resources.GetString("textBoxResolution.Text");
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.actionToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(784, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripSeparator,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(286, 22);
            this.connectToolStripMenuItem.Text = "Co&nnect to Management Group";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(286, 22);
            this.disconnectToolStripMenuItem.Text = "&Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(283, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(286, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // actionToolStripMenuItem
            // 
            this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.toolStripSeparator1,
            this.resolveToolStripMenuItem,
            this.toolStripSeparator3,
            this.resolveAutoToolStripMenuItem,
            this.resolveAllToolStripMenuItem,
            this.toolStripSeparator5,
            this.investigateToolStripMenuItem});
            this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
            this.actionToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.actionToolStripMenuItem.Text = "&Action";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(341, 6);
            // 
            // resolveToolStripMenuItem
            // 
            this.resolveToolStripMenuItem.Name = "resolveToolStripMenuItem";
            this.resolveToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.resolveToolStripMenuItem.Text = "&Close Alert";
            this.resolveToolStripMenuItem.ToolTipText = "This action ONLY resolves selected alert.\r\nIt will not distribute Run As account to any managed computer.";
            this.resolveToolStripMenuItem.Click += new System.EventHandler(this.resolveToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(341, 6);
            // 
            // resolveAutoToolStripMenuItem
            // 
            this.resolveAutoToolStripMenuItem.Name = "resolveAutoToolStripMenuItem";
            this.resolveAutoToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.resolveAutoToolStripMenuItem.Text = "Fix - Distribute to &selected computer  (More secure)";
            this.resolveAutoToolStripMenuItem.ToolTipText = "This action adds managed computer which was raising alert to the distribution list.\r\nAlert is then resolved automatically.";
            this.resolveAutoToolStripMenuItem.Click += new System.EventHandler(this.resolveAutoToolStripMenuItem_Click);
            // 
            // resolveAllToolStripMenuItem
            // 
            this.resolveAllToolStripMenuItem.Name = "resolveAllToolStripMenuItem";
            this.resolveAllToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.resolveAllToolStripMenuItem.Text = "Fix - Distribute to &all computers (Less secure)";
            this.resolveAllToolStripMenuItem.ToolTipText = "This action adds all managed computers to the distribution list.\r\nWARNING - it forces the removal of previous ditribution list.\r\nAlert is then resolved automatically.";
            this.resolveAllToolStripMenuItem.Click += new System.EventHandler(this.resolveAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(341, 6);
            // 
            // investigateToolStripMenuItem
            // 
            this.investigateToolStripMenuItem.Name = "investigateToolStripMenuItem";
            this.investigateToolStripMenuItem.Size = new System.Drawing.Size(344, 22);
            this.investigateToolStripMenuItem.Text = "&Investigate - manual distribution";
            this.investigateToolStripMenuItem.ToolTipText = "This action allows customized distribution of the Run As account.";
            this.investigateToolStripMenuItem.Click += new System.EventHandler(this.investigateToolStripMenuItem_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 24);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.listViewAlerts);
            this.splitContainer.Panel2.Controls.Add(this.tabControlDetails);
            this.splitContainer.Size = new System.Drawing.Size(784, 538);
            this.splitContainer.SplitterDistance = 131;
            this.splitContainer.TabIndex = 2;
            // 
            // listViewAlerts
            // 
            this.listViewAlerts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerViewAlertsItem});
            this.listViewAlerts.ContextMenuStrip = this.contextMenuListView;
            this.listViewAlerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAlerts.FullRowSelect = true;
            this.listViewAlerts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewAlerts.HideSelection = false;
            this.listViewAlerts.Location = new System.Drawing.Point(0, 0);
            this.listViewAlerts.MultiSelect = false;
            this.listViewAlerts.Name = "listViewAlerts";
            this.listViewAlerts.Size = new System.Drawing.Size(784, 131);
            this.listViewAlerts.TabIndex = 0;
            this.listViewAlerts.UseCompatibleStateImageBehavior = false;
            this.listViewAlerts.View = System.Windows.Forms.View.Details;
            this.listViewAlerts.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewAlerts_ItemSelectionChanged);
            // 
            // headerViewAlertsItem
            // 
            this.headerViewAlertsItem.Text = "Secure Reference Alerts";
            this.headerViewAlertsItem.Width = 750;
            // 
            // contextMenuListView
            // 
            this.contextMenuListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripContextMenuItem,
            this.toolStripSeparator2,
            this.resolveToolStripContextMenuItem,
            this.toolStripSeparator4,
            this.resolveAutoToolStripContextMenuItem,
            this.resolveAllToolStripContextMenuItem,
            this.toolStripSeparator6,
            this.investigateToolStripContextMenuItem});
            this.contextMenuListView.Name = "contextMenuListView";
            this.contextMenuListView.Size = new System.Drawing.Size(342, 132);
            // 
            // refreshToolStripContextMenuItem
            // 
            this.refreshToolStripContextMenuItem.Name = "refreshToolStripContextMenuItem";
            this.refreshToolStripContextMenuItem.Size = new System.Drawing.Size(341, 22);
            this.refreshToolStripContextMenuItem.Text = "&Refresh";
            this.refreshToolStripContextMenuItem.Click += new System.EventHandler(this.refreshToolStripContextMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(338, 6);
            // 
            // resolveToolStripContextMenuItem
            // 
            this.resolveToolStripContextMenuItem.Name = "resolveToolStripContextMenuItem";
            this.resolveToolStripContextMenuItem.Size = new System.Drawing.Size(341, 22);
            this.resolveToolStripContextMenuItem.Text = "&Close Alert";
            this.resolveToolStripContextMenuItem.ToolTipText = "This action ONLY resolves selected alert.\r\nIt will not distribute Run As account to any managed computer.";
            this.resolveToolStripContextMenuItem.Click += new System.EventHandler(this.resolveToolStripContextMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(338, 6);
            // 
            // resolveAutoToolStripContextMenuItem
            // 
            this.resolveAutoToolStripContextMenuItem.Name = "resolveAutoToolStripContextMenuItem";
            this.resolveAutoToolStripContextMenuItem.Size = new System.Drawing.Size(341, 22);
            this.resolveAutoToolStripContextMenuItem.Text = "Fix - Distribute to &selected computer (More secure)";
            this.resolveAutoToolStripContextMenuItem.ToolTipText = "This action adds managed computer which was raising alert to the distribution list.\r\nAlert is then resolved automatically.";
            this.resolveAutoToolStripContextMenuItem.Click += new System.EventHandler(this.resolveAutoToolStripContextMenuItem_Click);
            // 
            // resolveAllToolStripContextMenuItem
            // 
            this.resolveAllToolStripContextMenuItem.Name = "resolveAllToolStripContextMenuItem";
            this.resolveAllToolStripContextMenuItem.Size = new System.Drawing.Size(341, 22);
            this.resolveAllToolStripContextMenuItem.Text = "Fix - Distribute to &all computers  (Less secure)";
            this.resolveAllToolStripContextMenuItem.ToolTipText = "This action adds all managed computers to the distribution list.\r\nWARNING - it forces the removal of previous ditribution list.\r\nAlert is then resolved automatically.";
            this.resolveAllToolStripContextMenuItem.Click += new System.EventHandler(this.resolveAllToolStripContextMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(338, 6);
            // 
            // investigateToolStripContextMenuItem
            // 
            this.investigateToolStripContextMenuItem.Name = "investigateToolStripContextMenuItem";
            this.investigateToolStripContextMenuItem.Size = new System.Drawing.Size(341, 22);
            this.investigateToolStripContextMenuItem.Text = "&Investigate - manual distribution";
            this.investigateToolStripContextMenuItem.ToolTipText = "This action allows customized distribution of the Run As account.";
            this.investigateToolStripContextMenuItem.Click += new System.EventHandler(this.investigateToolStripContextMenuItem_Click);
            // 
            // tabControlDetails
            // 
            this.tabControlDetails.Controls.Add(this.tabPageResolution);
            this.tabControlDetails.Controls.Add(this.tabPageProfile);
            this.tabControlDetails.Controls.Add(this.tabPageAlertProperties);
            this.tabControlDetails.Controls.Add(this.tabPageAlertHistory);
            this.tabControlDetails.Controls.Add(this.tabPageAlertContext);
            this.tabControlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDetails.Location = new System.Drawing.Point(0, 0);
            this.tabControlDetails.Name = "tabControlDetails";
            this.tabControlDetails.SelectedIndex = 0;
            this.tabControlDetails.Size = new System.Drawing.Size(784, 403);
            this.tabControlDetails.TabIndex = 0;
            this.tabControlDetails.SelectedIndexChanged += new System.EventHandler(this.tabControlDetails_SelectedIndexChanged);
            // 
            // tabPageResolution
            // 
            this.tabPageResolution.Controls.Add(this.buttonInvestigate);
            this.tabPageResolution.Controls.Add(this.buttonDistributeAll);
            this.tabPageResolution.Controls.Add(this.buttonDistributeComp);
            this.tabPageResolution.Controls.Add(this.listViewProfiles);
            this.tabPageResolution.Controls.Add(this.textBoxResolution);
            this.tabPageResolution.Location = new System.Drawing.Point(4, 22);
            this.tabPageResolution.Name = "tabPageResolution";
            this.tabPageResolution.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageResolution.Size = new System.Drawing.Size(776, 377);
            this.tabPageResolution.TabIndex = 6;
            this.tabPageResolution.Text = "Resolution";
            this.tabPageResolution.UseVisualStyleBackColor = true;
            // 
            // buttonInvestigate
            // 
            this.buttonInvestigate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonInvestigate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonInvestigate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonInvestigate.Location = new System.Drawing.Point(630, 298);
            this.buttonInvestigate.Name = "buttonInvestigate";
            this.buttonInvestigate.Size = new System.Drawing.Size(124, 39);
            this.buttonInvestigate.TabIndex = 4;
            this.buttonInvestigate.Text = "&Investigate";
            this.buttonInvestigate.UseCompatibleTextRendering = true;
            this.buttonInvestigate.UseVisualStyleBackColor = true;
            this.buttonInvestigate.Click += new System.EventHandler(this.buttonInvestigate_Click);
            // 
            // buttonDistributeAll
            // 
            this.buttonDistributeAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonDistributeAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonDistributeAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDistributeAll.Location = new System.Drawing.Point(630, 211);
            this.buttonDistributeAll.Name = "buttonDistributeAll";
            this.buttonDistributeAll.Size = new System.Drawing.Size(124, 39);
            this.buttonDistributeAll.TabIndex = 3;
            this.buttonDistributeAll.Text = "Distribute to &all agents (Less Secure)";
            this.buttonDistributeAll.UseCompatibleTextRendering = true;
            this.buttonDistributeAll.UseVisualStyleBackColor = true;
            this.buttonDistributeAll.Click += new System.EventHandler(this.buttonDistributeAll_Click);
            // 
            // buttonDistributeComp
            // 
            this.buttonDistributeComp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonDistributeComp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonDistributeComp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDistributeComp.Location = new System.Drawing.Point(630, 125);
            this.buttonDistributeComp.Name = "buttonDistributeComp";
            this.buttonDistributeComp.Size = new System.Drawing.Size(124, 39);
            this.buttonDistributeComp.TabIndex = 2;
            this.buttonDistributeComp.Text = "Distribute to a&gent (More Secure)";
            this.buttonDistributeComp.UseCompatibleTextRendering = true;
            this.buttonDistributeComp.UseVisualStyleBackColor = true;
            this.buttonDistributeComp.Click += new System.EventHandler(this.buttonDistributeComp_Click);
            // 
            // listViewProfiles
            // 
            this.listViewProfiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerViewProfilesItem});
            this.listViewProfiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewProfiles.FullRowSelect = true;
            this.listViewProfiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewProfiles.Location = new System.Drawing.Point(3, 3);
            this.listViewProfiles.MultiSelect = false;
            this.listViewProfiles.Name = "listViewProfiles";
            this.listViewProfiles.ShowItemToolTips = true;
            this.listViewProfiles.Size = new System.Drawing.Size(770, 82);
            this.listViewProfiles.TabIndex = 0;
            this.listViewProfiles.UseCompatibleStateImageBehavior = false;
            this.listViewProfiles.View = System.Windows.Forms.View.Details;
            // 
            // headerViewProfilesItem
            // 
            this.headerViewProfilesItem.Text = "Profile(s)";
            this.headerViewProfilesItem.Width = 762;
            // 
            // tabPageProfile
            // 
            this.tabPageProfile.Controls.Add(this.labelViewAccounts);
            this.tabPageProfile.Controls.Add(this.listViewAccounts);
            this.tabPageProfile.Controls.Add(this.textBoxMPName);
            this.tabPageProfile.Controls.Add(this.textBoxName);
            this.tabPageProfile.Controls.Add(this.textBoxDescription);
            this.tabPageProfile.Controls.Add(this.labelSelectMp);
            this.tabPageProfile.Controls.Add(labelDescription);
            this.tabPageProfile.Controls.Add(labelName);
            this.tabPageProfile.Controls.Add(pictureBoxLine);
            this.tabPageProfile.Controls.Add(labelTitle);
            this.tabPageProfile.Location = new System.Drawing.Point(4, 22);
            this.tabPageProfile.Name = "tabPageProfile";
            this.tabPageProfile.Size = new System.Drawing.Size(776, 377);
            this.tabPageProfile.TabIndex = 5;
            this.tabPageProfile.Text = "Alert Associated Profile";
            this.tabPageProfile.UseVisualStyleBackColor = true;
            // 
            // labelViewAccounts
            // 
            this.labelViewAccounts.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelViewAccounts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelViewAccounts.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelViewAccounts.Location = new System.Drawing.Point(11, 273);
            this.labelViewAccounts.Name = "labelViewAccounts";
            this.labelViewAccounts.Size = new System.Drawing.Size(743, 13);
            this.labelViewAccounts.TabIndex = 7;
            this.labelViewAccounts.Text = "Run As account(s) associated with this profile";
            // 
            // listViewAccounts
            // 
            this.listViewAccounts.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listViewAccounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewAccounts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerViewAccountsEmpty,
            this.headerViewAccountsItem,
            this.headerViewAccountsDescription,
            this.headerViewAccountsType});
            this.listViewAccounts.FullRowSelect = true;
            this.listViewAccounts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewAccounts.Location = new System.Drawing.Point(14, 289);
            this.listViewAccounts.MultiSelect = false;
            this.listViewAccounts.Name = "listViewAccounts";
            this.listViewAccounts.Size = new System.Drawing.Size(743, 80);
            this.listViewAccounts.TabIndex = 8;
            this.listViewAccounts.UseCompatibleStateImageBehavior = false;
            this.listViewAccounts.View = System.Windows.Forms.View.Details;
            // 
            // headerViewAccountsEmpty
            // 
            this.headerViewAccountsEmpty.Text = "";
            this.headerViewAccountsEmpty.Width = 0;
            // 
            // headerViewAccountsItem
            // 
            this.headerViewAccountsItem.Text = "Account";
            this.headerViewAccountsItem.Width = 200;
            // 
            // headerViewAccountsDescription
            // 
            this.headerViewAccountsDescription.Text = "Description";
            this.headerViewAccountsDescription.Width = 390;
            // 
            // headerViewAccountsType
            // 
            this.headerViewAccountsType.Text = "Type";
            this.headerViewAccountsType.Width = 150;
            // 
            // textBoxMPName
            // 
            this.textBoxMPName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMPName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMPName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.textBoxMPName.Location = new System.Drawing.Point(14, 224);
            this.textBoxMPName.MaxLength = 255;
            this.textBoxMPName.Name = "textBoxMPName";
            this.textBoxMPName.ReadOnly = true;
            this.textBoxMPName.Size = new System.Drawing.Size(743, 21);
            this.textBoxMPName.TabIndex = 6;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.textBoxName.Location = new System.Drawing.Point(14, 74);
            this.textBoxName.MaxLength = 255;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Size = new System.Drawing.Size(743, 21);
            this.textBoxName.TabIndex = 2;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxDescription.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDescription.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.textBoxDescription.Location = new System.Drawing.Point(14, 128);
            this.textBoxDescription.MaxLength = 4000;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDescription.Size = new System.Drawing.Size(743, 59);
            this.textBoxDescription.TabIndex = 4;
            // 
            // labelSelectMp
            // 
            this.labelSelectMp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelSelectMp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSelectMp.Location = new System.Drawing.Point(11, 205);
            this.labelSelectMp.Name = "labelSelectMp";
            this.labelSelectMp.Size = new System.Drawing.Size(743, 21);
            this.labelSelectMp.TabIndex = 5;
            this.labelSelectMp.Text = "&Management pack:";
            // 
            // tabPageAlertProperties
            // 
            this.tabPageAlertProperties.Controls.Add(labelAlertDetails);
            this.tabPageAlertProperties.Controls.Add(pictureBoxLineAlertDescription);
            this.tabPageAlertProperties.Controls.Add(labelAlertDescription);
            this.tabPageAlertProperties.Controls.Add(this.textBoxAlertDetails);
            this.tabPageAlertProperties.Controls.Add(this.textboxAlertTicketID);
            this.tabPageAlertProperties.Controls.Add(this.textBoxAlertOwner);
            this.tabPageAlertProperties.Controls.Add(pictureBoxLineAlertDetails);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertPriorityContent);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertPriorityHeader);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertRepeatCountContent);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertRepeatCountHeader);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertTicketIDHeader);
            this.tabPageAlertProperties.Controls.Add(this.buttonAlertOwnerChange);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertOwnerHeader);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertAgentContent);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertSeverityContent);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertSourceContent);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertAgeHeader);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertSeverityHeader);
            this.tabPageAlertProperties.Controls.Add(this.labelAlertSourceHeader);
            this.tabPageAlertProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlertProperties.Name = "tabPageAlertProperties";
            this.tabPageAlertProperties.Size = new System.Drawing.Size(776, 377);
            this.tabPageAlertProperties.TabIndex = 3;
            this.tabPageAlertProperties.Text = "Alert Properties";
            this.tabPageAlertProperties.UseVisualStyleBackColor = true;
            // 
            // textBoxAlertDetails
            // 
            this.textBoxAlertDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxAlertDetails.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxAlertDetails.Location = new System.Drawing.Point(11, 275);
            this.textBoxAlertDetails.Multiline = true;
            this.textBoxAlertDetails.Name = "textBoxAlertDetails";
            this.textBoxAlertDetails.ReadOnly = true;
            this.textBoxAlertDetails.Size = new System.Drawing.Size(754, 91);
            this.textBoxAlertDetails.TabIndex = 17;
            // 
            // textboxAlertTicketID
            // 
            this.textboxAlertTicketID.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textboxAlertTicketID.Location = new System.Drawing.Point(130, 203);
            this.textboxAlertTicketID.Name = "textboxAlertTicketID";
            this.textboxAlertTicketID.Size = new System.Drawing.Size(425, 20);
            this.textboxAlertTicketID.TabIndex = 15;
            // 
            // textBoxAlertOwner
            // 
            this.textBoxAlertOwner.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxAlertOwner.Location = new System.Drawing.Point(130, 176);
            this.textBoxAlertOwner.Name = "textBoxAlertOwner";
            this.textBoxAlertOwner.Size = new System.Drawing.Size(425, 20);
            this.textBoxAlertOwner.TabIndex = 12;
            // 
            // labelAlertPriorityContent
            // 
            this.labelAlertPriorityContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertPriorityContent.AutoSize = true;
            this.labelAlertPriorityContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertPriorityContent.Location = new System.Drawing.Point(130, 104);
            this.labelAlertPriorityContent.Name = "labelAlertPriorityContent";
            this.labelAlertPriorityContent.Size = new System.Drawing.Size(107, 17);
            this.labelAlertPriorityContent.TabIndex = 6;
            this.labelAlertPriorityContent.Text = "<this will be priority>";
            this.labelAlertPriorityContent.UseCompatibleTextRendering = true;
            // 
            // labelAlertPriorityHeader
            // 
            this.labelAlertPriorityHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertPriorityHeader.AutoSize = true;
            this.labelAlertPriorityHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertPriorityHeader.Location = new System.Drawing.Point(11, 106);
            this.labelAlertPriorityHeader.Name = "labelAlertPriorityHeader";
            this.labelAlertPriorityHeader.Size = new System.Drawing.Size(43, 17);
            this.labelAlertPriorityHeader.TabIndex = 5;
            this.labelAlertPriorityHeader.Text = "Priority:";
            this.labelAlertPriorityHeader.UseCompatibleTextRendering = true;
            // 
            // labelAlertRepeatCountContent
            // 
            this.labelAlertRepeatCountContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertRepeatCountContent.AutoSize = true;
            this.labelAlertRepeatCountContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertRepeatCountContent.Location = new System.Drawing.Point(130, 152);
            this.labelAlertRepeatCountContent.Name = "labelAlertRepeatCountContent";
            this.labelAlertRepeatCountContent.Size = new System.Drawing.Size(135, 17);
            this.labelAlertRepeatCountContent.TabIndex = 10;
            this.labelAlertRepeatCountContent.Text = "<this will be repeat count>";
            this.labelAlertRepeatCountContent.UseCompatibleTextRendering = true;
            // 
            // labelAlertRepeatCountHeader
            // 
            this.labelAlertRepeatCountHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertRepeatCountHeader.AutoSize = true;
            this.labelAlertRepeatCountHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertRepeatCountHeader.Location = new System.Drawing.Point(11, 156);
            this.labelAlertRepeatCountHeader.Name = "labelAlertRepeatCountHeader";
            this.labelAlertRepeatCountHeader.Size = new System.Drawing.Size(77, 17);
            this.labelAlertRepeatCountHeader.TabIndex = 9;
            this.labelAlertRepeatCountHeader.Text = "Repeat Count:";
            this.labelAlertRepeatCountHeader.UseCompatibleTextRendering = true;
            // 
            // labelAlertTicketIDHeader
            // 
            this.labelAlertTicketIDHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertTicketIDHeader.AutoSize = true;
            this.labelAlertTicketIDHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertTicketIDHeader.Location = new System.Drawing.Point(11, 206);
            this.labelAlertTicketIDHeader.Name = "labelAlertTicketIDHeader";
            this.labelAlertTicketIDHeader.Size = new System.Drawing.Size(52, 17);
            this.labelAlertTicketIDHeader.TabIndex = 14;
            this.labelAlertTicketIDHeader.Text = "Ticket ID:";
            this.labelAlertTicketIDHeader.UseCompatibleTextRendering = true;
            // 
            // buttonAlertOwnerChange
            // 
            this.buttonAlertOwnerChange.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonAlertOwnerChange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAlertOwnerChange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAlertOwnerChange.Location = new System.Drawing.Point(561, 176);
            this.buttonAlertOwnerChange.Name = "buttonAlertOwnerChange";
            this.buttonAlertOwnerChange.Size = new System.Drawing.Size(95, 24);
            this.buttonAlertOwnerChange.TabIndex = 13;
            this.buttonAlertOwnerChange.Text = "&Change";
            this.buttonAlertOwnerChange.UseCompatibleTextRendering = true;
            this.buttonAlertOwnerChange.UseVisualStyleBackColor = true;
            this.buttonAlertOwnerChange.Click += new System.EventHandler(this.changeOwnerButton_Click);
            // 
            // labelAlertOwnerHeader
            // 
            this.labelAlertOwnerHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertOwnerHeader.AutoSize = true;
            this.labelAlertOwnerHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertOwnerHeader.Location = new System.Drawing.Point(11, 181);
            this.labelAlertOwnerHeader.Name = "labelAlertOwnerHeader";
            this.labelAlertOwnerHeader.Size = new System.Drawing.Size(41, 17);
            this.labelAlertOwnerHeader.TabIndex = 11;
            this.labelAlertOwnerHeader.Text = "Owner:";
            this.labelAlertOwnerHeader.UseCompatibleTextRendering = true;
            // 
            // labelAlertAgentContent
            // 
            this.labelAlertAgentContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertAgentContent.AutoSize = true;
            this.labelAlertAgentContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertAgentContent.Location = new System.Drawing.Point(130, 128);
            this.labelAlertAgentContent.Name = "labelAlertAgentContent";
            this.labelAlertAgentContent.Size = new System.Drawing.Size(92, 17);
            this.labelAlertAgentContent.TabIndex = 8;
            this.labelAlertAgentContent.Text = "<this will be age>";
            this.labelAlertAgentContent.UseCompatibleTextRendering = true;
            // 
            // labelAlertSeverityContent
            // 
            this.labelAlertSeverityContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertSeverityContent.AutoSize = true;
            this.labelAlertSeverityContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertSeverityContent.Location = new System.Drawing.Point(130, 80);
            this.labelAlertSeverityContent.Name = "labelAlertSeverityContent";
            this.labelAlertSeverityContent.Size = new System.Drawing.Size(112, 17);
            this.labelAlertSeverityContent.TabIndex = 4;
            this.labelAlertSeverityContent.Text = "<this will be severity>";
            this.labelAlertSeverityContent.UseCompatibleTextRendering = true;
            // 
            // labelAlertSourceContent
            // 
            this.labelAlertSourceContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertSourceContent.AutoSize = true;
            this.labelAlertSourceContent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelAlertSourceContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertSourceContent.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelAlertSourceContent.Location = new System.Drawing.Point(130, 56);
            this.labelAlertSourceContent.Name = "labelAlertSourceContent";
            this.labelAlertSourceContent.Size = new System.Drawing.Size(132, 17);
            this.labelAlertSourceContent.TabIndex = 2;
            this.labelAlertSourceContent.Text = "<this will be alert source>";
            this.labelAlertSourceContent.UseCompatibleTextRendering = true;
            // 
            // labelAlertAgeHeader
            // 
            this.labelAlertAgeHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertAgeHeader.AutoSize = true;
            this.labelAlertAgeHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertAgeHeader.Location = new System.Drawing.Point(11, 131);
            this.labelAlertAgeHeader.Name = "labelAlertAgeHeader";
            this.labelAlertAgeHeader.Size = new System.Drawing.Size(27, 17);
            this.labelAlertAgeHeader.TabIndex = 7;
            this.labelAlertAgeHeader.Text = "Age:";
            this.labelAlertAgeHeader.UseCompatibleTextRendering = true;
            // 
            // labelAlertSeverityHeader
            // 
            this.labelAlertSeverityHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelAlertSeverityHeader.AutoSize = true;
            this.labelAlertSeverityHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertSeverityHeader.Location = new System.Drawing.Point(11, 81);
            this.labelAlertSeverityHeader.Name = "labelAlertSeverityHeader";
            this.labelAlertSeverityHeader.Size = new System.Drawing.Size(48, 17);
            this.labelAlertSeverityHeader.TabIndex = 3;
            this.labelAlertSeverityHeader.Text = "Severity:";
            this.labelAlertSeverityHeader.UseCompatibleTextRendering = true;
            // 
            // labelAlertSourceHeader
            // 
            this.labelAlertSourceHeader.AutoSize = true;
            this.labelAlertSourceHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlertSourceHeader.Location = new System.Drawing.Point(11, 56);
            this.labelAlertSourceHeader.Name = "labelAlertSourceHeader";
            this.labelAlertSourceHeader.Size = new System.Drawing.Size(70, 17);
            this.labelAlertSourceHeader.TabIndex = 1;
            this.labelAlertSourceHeader.Text = "Alert Source:";
            this.labelAlertSourceHeader.UseCompatibleTextRendering = true;
            // 
            // tabPageAlertHistory
            // 
            this.tabPageAlertHistory.Controls.Add(this.listViewAlertHistory);
            this.tabPageAlertHistory.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlertHistory.Name = "tabPageAlertHistory";
            this.tabPageAlertHistory.Size = new System.Drawing.Size(776, 377);
            this.tabPageAlertHistory.TabIndex = 4;
            this.tabPageAlertHistory.Text = "Alert History";
            this.tabPageAlertHistory.UseVisualStyleBackColor = true;
            // 
            // listViewAlertHistory
            // 
            this.listViewAlertHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewAlertHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerViewAlertHistorySpace,
            this.headerViewAlertHistoryContent});
            this.listViewAlertHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAlertHistory.FullRowSelect = true;
            this.listViewAlertHistory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewAlertHistory.Location = new System.Drawing.Point(0, 0);
            this.listViewAlertHistory.MultiSelect = false;
            this.listViewAlertHistory.Name = "listViewAlertHistory";
            this.listViewAlertHistory.Size = new System.Drawing.Size(776, 377);
            this.listViewAlertHistory.TabIndex = 0;
            this.listViewAlertHistory.UseCompatibleStateImageBehavior = false;
            this.listViewAlertHistory.View = System.Windows.Forms.View.Details;
            // 
            // headerViewAlertHistoryContent
            // 
            this.headerViewAlertHistoryContent.Width = 450;
            // 
            // tabPageAlertContext
            // 
            this.tabPageAlertContext.Controls.Add(this.webBrowserEvent);
            this.tabPageAlertContext.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlertContext.Name = "tabPageAlertContext";
            this.tabPageAlertContext.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAlertContext.Size = new System.Drawing.Size(776, 377);
            this.tabPageAlertContext.TabIndex = 2;
            this.tabPageAlertContext.Text = "Alert Context";
            this.tabPageAlertContext.UseVisualStyleBackColor = true;
            // 
            // webBrowserEvent
            // 
            this.webBrowserEvent.AllowWebBrowserDrop = false;
            this.webBrowserEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserEvent.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserEvent.Location = new System.Drawing.Point(3, 3);
            this.webBrowserEvent.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserEvent.Name = "webBrowserEvent";
            this.webBrowserEvent.Size = new System.Drawing.Size(770, 371);
            this.webBrowserEvent.TabIndex = 0;
            this.webBrowserEvent.WebBrowserShortcutsEnabled = false;
            // 
            // SecureReferenceHelper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "SecureReferenceHelper";
            this.Text = "Secure Reference Helper";
            this.Shown += new System.EventHandler(this.SecureReferenceHelper_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SecureReference_FormClosing);
            this.Resize += new System.EventHandler(this.SecureReference_Resize);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineAlertDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLineAlertDescription)).EndInit();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.contextMenuListView.ResumeLayout(false);
            this.tabControlDetails.ResumeLayout(false);
            this.tabPageResolution.ResumeLayout(false);
            this.tabPageResolution.PerformLayout();
            this.tabPageProfile.ResumeLayout(false);
            this.tabPageProfile.PerformLayout();
            this.tabPageAlertProperties.ResumeLayout(false);
            this.tabPageAlertProperties.PerformLayout();
            this.tabPageAlertHistory.ResumeLayout(false);
            this.tabPageAlertContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Sub classes

        /// <summary>
        /// Represent single monitoring event
        /// </summary>
        internal class AlertNode : Node<SecureReferenceMonitoringAlert>
        {
            /// <summary>
            /// The base constructor receives the arguments before these null checks run.
            /// </summary>
            public AlertNode(string displayNameParam, SecureReferenceMonitoringAlert alert)
                : base(displayNameParam, alert)
            {
                if (displayNameParam == null)
                {
                    // A null display name is refused, since ToString and the list rows depend on
                    // it.
                    throw new ArgumentNullException("displayNameParam");
                }

                if (alert == null)
                {
                    // A null alert is refused, since Equals and GetHashCode read its alert id.
                    throw new ArgumentNullException("alert");
                }
            }

            /// <summary>
            /// Returns the display name, so the node shows as its alert's name wherever it is
            /// turned into text.
            /// </summary>
            public override String ToString()
            {
                return this.DisplayName;
            }

            /// <summary>
            /// Two nodes are equal when their alerts share an alert id, so a node rebuilt by a
            /// refresh matches the previously selected one.
            /// </summary>
            public override bool Equals(object obj)
            {
                AlertNode node = obj as AlertNode;

                // Anything that is not an AlertNode, including null, is never equal.
                if (node == null)
                {
                    return false;
                }

                return this.Tag.GetAlertId().Equals(node.Tag.GetAlertId());
            }

            /// <summary>
            /// The hash comes from the same alert id as Equals, so equal nodes give equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                return this.Tag.GetAlertId().GetHashCode();
            }
        }
        #endregion
    }

}  // SecureReferenceHelper
