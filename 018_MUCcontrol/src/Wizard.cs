/*
 * Runs a multi-page wizard inside a Windows Forms tree/list view and relays messages between its
 * pages and the GUI. The wizard holds a keyed set of pages with a current page and a focused page,
 * and moves through them via the pages' own next/previous links. It subscribes to static events
 * from the pages, the process monitor and the language switcher. Each message is filtered by its
 * wizard field, then forwarded to the GUI event and the overridable onWizardSwitchMsg hook.
 * setReferences must come after AddPage so every page gets the references, and it ends by calling
 * Start.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using CommonData;
using System.Windows.Forms;
using ProcessMonitor;
using System.Collections.Generic;

namespace MUCcontrol
{
	public class Wizard
	{
    public delegate void OnWizardToGUIDelegate(Msg msg);
    public static event OnWizardToGUIDelegate onWizardToGUIDelegate;

		public delegate void OnWizardToUCtrlPagesDelegate(Msg msg);
		public static event OnWizardToUCtrlPagesDelegate onWizardToUCtrlPagesDelegate;

		/// <summary>
		/// Backing field for CurrentPage; the setter calls OnCurrentPageChanged only when the new
		/// reference differs from the stored one.
		/// </summary>
		public UCtrlPage _currentPage = null;
		public UCtrlPage CurrentPage
		{
			get
			{
				return _currentPage;
			}
			set
			{
				if(_currentPage != value)
				{
					_currentPage = value;
					OnCurrentPageChanged(_currentPage);
				}
				else
				{
					_currentPage = value;
				}
			}
		}

		/// <summary>
		/// Backing field for CurrentFocusedPage, which getNextPage and getPrevPage update
		/// differently from CurrentPage.
		/// </summary>
		public UCtrlPage _currentFocusedPage = null;
		public UCtrlPage CurrentFocusedPage
		{
			get
			{
				return _currentFocusedPage;
			}
			set
			{
				if(_currentFocusedPage != value)
				{
					_currentFocusedPage = value;
					OnCurrentFocusedPageChanged(_currentFocusedPage);
				}
				else
				{
					_currentFocusedPage = value;
				}
			}
		}

		public UCtrlTreeView         uCtrlTreeView = null;
		public TreeNode              treeNode = null;
		public ListViewItem		     listViewItem = null;
		public ItemList		         itemList = null;
		public string                functionCollectionId = null;
		public string                functionItemId = null;

		public Dictionary<string, UCtrlPage>		uCtrlPages = null;
		
		/// <summary>
		/// Static, so one language ID is shared by every wizard, and each switchToLanguage call
		/// overwrites it for all of them; focusTreeListView and DoGUIChangeEvent read it.
		/// </summary>
		public static string CurrentLanguageID = "DE";

		public bool IsValid = true;
		public Wizard_FSM StateMachine;

		private WizardProgress Progress = new WizardProgress();

		public string PrevButtonText = "<--";
		public bool PrevButtonVisible = true;

    public string NextButtonText = "-->";
    public bool NextButtonVisible = true;

    public UserControlProcessMonitor userCtrlProcessMonitor=null;
		public StationPoint[] stationPoints = null;
    public bool PrevButtonEnable=false;
    public bool NextButtonEnable=false;

    public Wizard()
		{
			userCtrlProcessMonitor = new UserControlProcessMonitor();
			// These handlers are attached to static events, so every instance stays reachable and
			// keeps receiving events until Release detaches them.
			UserControlProcessMonitor.onStationPointClickedDelegate += onProcessMonitorClicked;
			UCtrlPage.onUCtrlPageToWizardDelegate += onWizardToGUI;
			Languages.onSwitchGlobalLanguageDelegate += switchToLanguage;
		}
		~Wizard()
		{
			UserControlProcessMonitor.onStationPointClickedDelegate -= onProcessMonitorClicked;
			UCtrlPage.onUCtrlPageToWizardDelegate -= onWizardToGUI;
			Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
        }

		/// <summary>
		/// Detaches the wizard from the static events once it is done with (its tree removes it),
		/// so it no longer handles them and can be collected.
		/// </summary>
		public void Release()
		{
			UserControlProcessMonitor.onStationPointClickedDelegate -= onProcessMonitorClicked;
			UCtrlPage.onUCtrlPageToWizardDelegate -= onWizardToGUI;
			Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
		}
		virtual public void Start() { }

    virtual public void InitPage(object pageType) { }

    virtual public void OnCurrentPageChanged(UCtrlPage uCtrlPage){ }

    virtual public void OnCurrentFocusedPageChanged(UCtrlPage uCtrlPage){ }

    /// <summary>
    /// Stores the references, then fills in gaps: a null treeNode is looked up by
    /// functionCollectionId (and its item list shown), and a null listViewItem is looked up by
    /// functionItemId. The resulting references are pushed to every page already added, and Start
    /// runs last so it sees them.
    /// </summary>
    public void setReferences(UCtrlTreeView uCtrlTreeView, TreeNode treeNode, string functionCollectionId, ListViewItem listViewItem, ItemList itemList)
    {
      this.uCtrlTreeView = uCtrlTreeView;
      this.treeNode = treeNode;
      this.functionCollectionId = functionCollectionId;
      this.listViewItem = listViewItem;
      this.itemList = itemList;

      if (uCtrlTreeView != null)
      {
        if (this.treeNode == null)
        {
          this.treeNode = uCtrlTreeView.getTreeNode(functionCollectionId);
          if (this.treeNode != null)
          {
            this.itemList.ShowItemList(CurrentLanguageID, this.treeNode.Name, uCtrlTreeView.getListView());
          }
        }

        if (this.listViewItem == null)
        {
          this.listViewItem = uCtrlTreeView.getListViewItem(functionItemId);
        }
      }
      if (uCtrlPages != null)
      {
        foreach (UCtrlPage cp in uCtrlPages.Values)
        {
          cp.setReferences(this.uCtrlTreeView, this.treeNode, this.functionCollectionId, this.listViewItem, this.itemList);
        }
      }

      Start();
    }

    public virtual void onSwitchToLanguage(string lanId)
		{
		}

		/// <summary>
		/// Every live wizard is subscribed to the global language event, so each one receives this
		/// call and then runs its own onSwitchToLanguage override.
		/// </summary>
		public void switchToLanguage(string lanId)
		{
			CurrentLanguageID = lanId;
			onSwitchToLanguage(lanId);
		}

		/// <summary>
		/// Returns true whenever uCtrlTreeView is set, even if the tree or list view is missing and
		/// nothing gets selected.
		/// </summary>
		public bool focusTreeListView()
		{
			if(uCtrlTreeView != null)
			{
				uCtrlTreeView.Visible = true;
				TreeView tv = uCtrlTreeView.getTree();
				uCtrlTreeView.BringToFront();
				if(tv != null)
				{
					tv.SelectedNode = treeNode;
					ListView lv = uCtrlTreeView.getListView();
					if(lv != null)
					{
						lv.MultiSelect = false;
						lv.Alignment = System.Windows.Forms.ListViewAlignment.Left;
						// functionCollectionId takes precedence over the selected node's name as
						// the key of the item list to show.
						if(functionCollectionId != null)
						{
							itemList.ShowItemList(CurrentLanguageID, functionCollectionId, lv);
						}
						else
						{
							itemList.ShowItemList(CurrentLanguageID, treeNode.Name, lv);
						}

						lv.BringToFront();
    

						// A stored listViewItem overrides functionItemId, so the selection follows
						// that item's Name.
						if(listViewItem != null)
						{
							functionItemId = listViewItem.Name;
                        }


                        if(functionItemId != null)
						{
							// Exactly one item, the one whose Name matches, ends up selected; all
							// others are cleared.
							foreach(ListViewItem li in lv.Items)
							{
								if(li.Name == functionItemId)
								{
									// If the matching item is not a ListViewItemDerived, the cast
									// throws, and the empty catch skips selecting that item.
									try
									{
										if (li != null)
										{
											((ListViewItemDerived)li).SelectedbyWizard = true;
										}
										li.Selected = true;
									}
									catch
									{
									}
								}
								else
								{
									try
									{
										li.Selected = false;
									}
									catch
									{
									}
								}
							}
							lv.Select();
							lv.Refresh();
						}
					}
				}
				return true;
			}
			
			return false;
		}

    public static string PrettyPrintXML(XmlNode sourceXML, System.Text.Encoding encoding)
    {
      return PrettyPrintXML(sourceXML.OuterXml, encoding);
    }

    /// <summary>
    /// Parses the string and writes it back indented by 5 spaces into memory. The stream must be
    /// rewound to position 0 before reading, since writing leaves it at the end.
    /// StreamReader(stream, encoding) detects and drops a byte order mark the writer may emit.
    /// WriteContentTo writes all of the document's children, so an XML declaration in the source is
    /// kept.
    /// </summary>
    public static string PrettyPrintXML(string sourceXML, System.Text.Encoding encoding)
    {
      using (MemoryStream memoryStream = new System.IO.MemoryStream())
      {
        using (XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(memoryStream, encoding))
        {
          XmlDocument document = new System.Xml.XmlDocument();
          document.LoadXml(sourceXML);

          // Configure how the XML will be formatted.
          xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
          xmlTextWriter.Indentation = 5;

          // Get the new, pretty XML.
          document.WriteContentTo(xmlTextWriter);
          xmlTextWriter.Flush();
          memoryStream.Position = 0;

          // Return the XML in the correct encoding.
          using (StreamReader streamReader = new System.IO.StreamReader(memoryStream, encoding))
          {
            return streamReader.ReadToEnd();
          }
        }
      }
    }


    /// <summary>
    /// Same formatting as the string overload, but writes the given document directly without
    /// reparsing it.
    /// </summary>
    public static string PrettyPrintXML(XmlDocument document, System.Text.Encoding encoding)
    {
      using (MemoryStream memoryStream = new System.IO.MemoryStream())
      {
        using (XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(memoryStream, encoding))
        {

          // Configure how the XML will be formatted.
          xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
          xmlTextWriter.Indentation = 5;

          // Get the new, pretty XML.
          document.WriteContentTo(xmlTextWriter);
          xmlTextWriter.Flush();
          memoryStream.Position = 0;

          // Return the XML in the correct encoding.
          using (StreamReader streamReader = new System.IO.StreamReader(memoryStream, encoding))
          {
            return streamReader.ReadToEnd();
          }
        }
      }
    }

    /// <summary>
    /// Every wizard receives each station-point click and checks only its own pages. The first
    /// page, in dictionary order, that references the point becomes the focused page, is focused,
    /// and is announced to the GUI as a page switch. Nothing happens when no GUI handler is
    /// attached or no pages exist.
    /// </summary>
    private void onProcessMonitorClicked(StationPoint sp)
    {
      if (onWizardToGUIDelegate != null && uCtrlPages != null)
      {
        foreach (UCtrlPage p in uCtrlPages.Values)
        {
          if (p.containsStationPointRef(sp))
          {
            Msg msg = new Msg(CommonData.eCommandID.wizardSwitchPage);
            msg.wizard = this;
            msg.userCtrlPage = p;
            CurrentFocusedPage = p;
            p.focusStationPoint(false,false);

            onWizardToGUIDelegate(msg);
            onWizardSwitchMsg(msg);

            break;
          } 
        }
      }
    }

    virtual public void onStationPointClicked(StationPoint sp)
    {

    }

		/// <summary>
		/// All pages raise one static event, so this handler skips messages addressed to another
		/// wizard. Exceptions from the handlers are swallowed so that eventHandle.Set is still
		/// reached, releasing whoever waits on the message.
		/// </summary>
		private void onWizardToGUI(Msg msg)
		{
			if(msg.wizard == this)
			{
        try
        {
          if (onWizardToGUIDelegate != null)
          {
            onWizardToGUIDelegate(msg);
          }

          onWizardSwitchMsg(msg);
        }
        catch { }
        if ((msg != null) && (msg.eventHandle != null))
        {
          msg.eventHandle.Set();
        }
      }
		}

    /// <summary>
    /// Page-bound forwarding happens only when the message names a page; onWizardSwitchMsg runs for
    /// every message addressed to this wizard.
    /// </summary>
    public void onWizardToUCtrlPage(Msg msg)
		{
			try
			{
				if(msg.wizard == this)
				{
					if((msg.userCtrlPage != null) && (onWizardToUCtrlPagesDelegate != null))
					{
						onWizardToUCtrlPagesDelegate(msg);
					}

					onWizardSwitchMsg(msg);
				}
			}
			catch{}
		}

		public virtual void onWizardSwitchMsg(Msg msg)
		{
         
		}
		/// <summary>
		/// Remove before Add means a page with an existing PageID replaces the earlier one instead
		/// of throwing.
		/// </summary>
		public void AddPage(UCtrlPage p)
		{
			if(uCtrlPages == null)
			{
				uCtrlPages = new Dictionary<string, UCtrlPage>();
			}

			uCtrlPages.Remove(p.PageID());
			uCtrlPages.Add(p.PageID(), p);
		}

		/// <summary>
		/// Reading the current page also makes it the focused page.
		/// </summary>
		public UCtrlPage getCurrentPage()
		{
			CurrentFocusedPage = CurrentPage;
			return CurrentPage;
		}
        //call this method first in wizard and then execute code
		public UCtrlPage getNextPage()
		{
			// The focused page is set to the page being left, before CurrentPage moves, so
			// OnCurrentFocusedPageChanged fires before OnCurrentPageChanged. NextPageEvent runs
			// even when there is no next page, receiving null.
			UCtrlPage pPreviouspage = CurrentPage;
			UCtrlPage pNextPage = null;

			if(CurrentPage != null)
			{
				pNextPage = CurrentPage.getNextPage(true);
				if(pNextPage != null)
				{
					CurrentFocusedPage = CurrentPage;
					CurrentPage = pNextPage;
				}
			}

			NextPageEvent(pPreviouspage, pNextPage); //e.g. to reset modified flag

			return pNextPage;
		}

		public virtual void NextPageEvent(UCtrlPage CurrentPage, UCtrlPage nextPage)
		{
		}

        //Call this method first in wizard and then execute code
		public UCtrlPage getPrevPage()
		{
			UCtrlPage pPreviouspage = CurrentPage;

			// CurrentPage must be set before calling. Unlike getNextPage, the focused page follows
			// the newly entered page here.
			UCtrlPage pPrevPage = CurrentPage.getPrevPage();
			if(pPrevPage != null)
			{
				CurrentPage = pPrevPage;
				CurrentFocusedPage = CurrentPage;
			}

			PrevPageEvent(pPreviouspage, pPrevPage); //e.g. to reset modified flag

			return pPrevPage;
		}

		public virtual void PrevPageEvent(UCtrlPage CurrentPage, UCtrlPage nextPage)
		{
		}


		/// <summary>
		/// Requires CurrentPage to be set; delegates to the page's own refresh.
		/// </summary>
		public virtual void refresh(){CurrentPage.refresh();}
		public virtual void onTimeoutOccored(object barker){}

		protected void SendMsgToGui(Msg msg)
		{
			onWizardToGUIDelegate(msg);
		}

		/// <summary>
		/// Sets the captions from CurrentLanguageID: "DE" gives German, and "EN" or any other value
		/// (for example "FR") gives the English text. The message then goes out with all four flags
		/// false, and the stored enable and visible fields are left unchanged.
		/// </summary>
		public virtual void DoGUIChangeEvent()
		{
			switch(CurrentLanguageID)
			{
				case "EN":
					PrevButtonText = "<-- Back";
					NextButtonText = "Forward -->";
					break;

				case "DE":
					PrevButtonText = "<-- Zurück";
					NextButtonText = "Vor -->";
					break;

				default:
					PrevButtonText = "<-- Back";
					NextButtonText = "Forward -->";
					break;
			}

			Msg msg = new Msg(CommonData.eCommandID.wizButtonCaption);
			msg.bData1 = false;
			msg.bData3 = false;
			msg.sData1 = PrevButtonText;
			msg.bData2 = false;
			msg.bData4 = false;
			msg.sData2 = NextButtonText;

			onWizardToGUIDelegate(msg);
		}

    /// <summary>
    /// Same captions as the parameterless overload, but stores each flag in its field and sends it.
    /// In the message, bData1/bData3 are the previous button's enable/visible flags, bData2/bData4
    /// the next button's, and sData1/sData2 their texts.
    /// </summary>
    public virtual void DoGUIChangeEvent(bool prevButtonEnable,bool prevButtonVisible,bool nextButtonEnable,bool nextButtonVisible)
    {
      switch (CurrentLanguageID)
      {
        case "EN":
          PrevButtonText = "<-- Back";
          NextButtonText = "Forward -->";
          break;

        case "DE":
          PrevButtonText = "<-- Zurück";
          NextButtonText = "Vor -->";
          break;

        default:
          PrevButtonText = "<-- Back";
          NextButtonText = "Forward -->";
          break;
      }

      Msg msg = new Msg(CommonData.eCommandID.wizButtonCaption);
      msg.bData1 = PrevButtonEnable = prevButtonEnable;
      msg.bData3 = PrevButtonVisible = prevButtonVisible;
      msg.sData1 = PrevButtonText;
      msg.bData2 = NextButtonEnable = nextButtonEnable;
      msg.bData4 = NextButtonVisible = nextButtonVisible;
      msg.sData2 = NextButtonText;

      onWizardToGUIDelegate(msg);
    }

		public virtual void SaveData(TextWriter tw) { }
		/// <summary>
		/// The default implementation loads nothing and reports failure by returning false.
		/// </summary>
		public virtual bool LoadData(String xml) { return false;}

  }
}
