// Stand-in for Unity's UnityEngine.UI.Dropdown (keeps its option list; nothing is shown).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            private string m_Text;

            public OptionData()
            {
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }
        }

        private List<OptionData> m_Options;

        public Dropdown()
        {
            m_Options = new List<OptionData>();
        }

        public List<OptionData> options
        {
            get { return m_Options; }
        }

        /// <summary>
        /// Only appends here, whereas Unity's Dropdown.AddOptions also refreshes the shown caption.
        /// </summary>
        public void AddOptions(List<OptionData> options)
        {
            m_Options.AddRange(options);
        }
    }
}
