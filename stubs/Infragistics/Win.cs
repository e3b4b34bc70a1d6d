// Stand-in for the shared appearance types of the commercial WinForms control library that
// UiControls wraps: only the members UiControls calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted }
    public enum HAlign { Default, Left, Center, Right }
    public enum GradientStyle { None, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element }
    public enum TextTrimming { Default, EllipsisCharacter }
    public enum HeaderStyle { Default, WindowsXPCommand }
    public enum ButtonDisplayStyle { Always, Never }
    public enum ConditionOperator { Equals }

    /// <summary>Colours, alignment and image of an element. Changed tells the owner to redraw.</summary>
    public class Appearance
    {
        private HAlign textHAlign;
        private object image;

        internal event System.EventHandler Changed;

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }

        public HAlign TextHAlign
        {
            get { return textHAlign; }
            set { textHAlign = value; OnChanged(); }
        }

        public string TextHAlignAsString
        {
            get { return textHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        /// <summary>An Image, or a key into the owner's ImageList.</summary>
        public object Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, System.EventArgs.Empty);
        }
    }

    public class OperatorCondition
    {
        private readonly ConditionOperator op;
        private readonly object compareValue;

        public OperatorCondition(ConditionOperator op, object compareValue)
        {
            this.op = op;
            this.compareValue = compareValue;
        }

        /// <summary>A cell matches on its value or on the text it shows.</summary>
        internal bool Matches(object value, string text)
        {
            return op == ConditionOperator.Equals
                && (object.Equals(value, compareValue) || (compareValue != null && text == compareValue.ToString()));
        }
    }

    /// <summary>Conditions and the appearance each gives to the cells that meet it; the first match wins.</summary>
    public class ConditionValueAppearance
    {
        private readonly List<KeyValuePair<OperatorCondition, Appearance>> conditions = new List<KeyValuePair<OperatorCondition, Appearance>>();

        public void Add(OperatorCondition condition, Appearance appearance)
        {
            conditions.Add(new KeyValuePair<OperatorCondition, Appearance>(condition, appearance));
        }

        public void Clear()
        {
            conditions.Clear();
        }

        internal Appearance Find(object value, string text)
        {
            foreach (KeyValuePair<OperatorCondition, Appearance> c in conditions)
                if (c.Key.Matches(value, text)) return c.Value;
            return null;
        }
    }
}

namespace Infragistics.Win.AppStyling
{
    public static class StyleManager
    {
        /// <summary>Style libraries are not read here; the controls draw with their own colours.</summary>
        public static void Load(Stream stream)
        {
        }
    }
}
