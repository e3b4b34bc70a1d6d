using System.Windows.Forms;

namespace SelriZo
{
	/// <summary>
	/// Classe di servizio per semplificare il bind di una proprietà.
	/// </summary>
	public class SimpleBind
	{
		private System.Windows.Forms.Control _uiControl;
		private object _bindSource;
		private string _propertyName;
		private string _dataMember;

		public SimpleBind(Control control, string property , object source, string member)
		{
			_uiControl = control;
			_bindSource = source;
			_propertyName = property;
			_dataMember = member;
		}
		/// <summary>
		/// Associa il controllo grafico.
		/// </summary>
		public System.Windows.Forms.Control UiControl {
			get { return _uiControl; } 
		}

		/// <summary>
		/// Associa l'oggetto sorgente dei dati.
		/// </summary>
		public object BindSource {
			get { return _bindSource; } 
		}

		/// <summary>
		/// Associa la proprietà da modificare del controllo grafico.
		/// </summary>
		public string PropertyName {
			get { return _propertyName; } 
		}

		/// <summary>
		/// Associa il campo di origine dei dati.
		/// </summary>
		public string DataMember {
			get { return _dataMember; } 
		}

		public void StartBind() {
			// With DataSourceUpdateMode.Never, control edits reach the source only through
			// UpdateSource.
			UiControl.DataBindings.Add(PropertyName, BindSource, DataMember, false, 
				DataSourceUpdateMode.Never);
		}
		
		public void SuspendBind() {
			// These methods act on DataBindings[0], so they assume StartBind ran first and that
			// this binding is the control's only or first one. Otherwise the index is out of range
			// or a different binding is used.
			UiControl.DataBindings[0].ControlUpdateMode = ControlUpdateMode.Never;
		}

		public void UpdateSource() {
			UiControl.DataBindings[0].WriteValue();
		}

		public void ResumeBind() {
			// Reading first loads any source changes made while suspended, before automatic
			// updates are turned back on.
			UiControl.DataBindings[0].ReadValue();
			UiControl.DataBindings[0].ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;			
		}
	}
}
