// Stand-in for the TabControl and TabPage of the Crownwood Magic library (not to be had here),
// with the members the console calls. The console hides the tabs and switches pages itself, so
// this control draws no tab strip: it shows the selected page alone, filling the control.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    /// <summary>
    /// Adding pages docks each one into the control and selects the first one added; setting
    /// SelectedTab hides every other page, an index outside the list selects no page and hides them
    /// all, and setting a page's Selected to false changes nothing.
    /// </summary>
    public class TabControl : Panel
    {
        public enum HideTabsModes
        {
            ShowAlways,
            HideAlways,
            HideUsingLogic,
            HideWithoutMouse
        }

        private readonly TabPageCollection m_TabPages;
        private TabPage m_SelectedTab;

        public TabControl()
        {
            m_TabPages = new TabPageCollection(this);
        }

        public HideTabsModes HideTabsMode { get; set; }

        public TabPageCollection TabPages
        {
            get { return m_TabPages; }
        }

        public TabPage SelectedTab
        {
            get { return m_SelectedTab; }
            set
            {
                m_SelectedTab = value;
                foreach (TabPage page in m_TabPages)
                {
                    page.Visible = page == value;
                }
            }
        }

        public int SelectedIndex
        {
            get { return m_TabPages.IndexOf(m_SelectedTab); }
            set { SelectedTab = value >= 0 && value < m_TabPages.Count ? m_TabPages[value] : null; }
        }

        public class TabPageCollection : List<TabPage>
        {
            private readonly TabControl m_Owner;

            public TabPageCollection(TabControl owner)
            {
                m_Owner = owner;
            }

            public new void Add(TabPage page)
            {
                base.Add(page);
                page.Dock = DockStyle.Fill;
                m_Owner.Controls.Add(page);
                if (m_Owner.m_SelectedTab == null)
                    m_Owner.m_SelectedTab = page;
                page.Visible = page == m_Owner.m_SelectedTab;
            }

            public void AddRange(TabPage[] pages)
            {
                foreach (TabPage page in pages)
                {
                    Add(page);
                }
            }
        }
    }

    public class TabPage : Panel
    {
        public bool Selected
        {
            get { return Parent is TabControl && ((TabControl)Parent).SelectedTab == this; }
            set
            {
                if (value && Parent is TabControl)
                    ((TabControl)Parent).SelectedTab = this;
            }
        }
    }
}
