using System;

namespace SelriZo
{
	/// <summary>
	/// Rappresenta un comando che verrà o stato inviato mediante il protocollo MUCO ad 
	/// una centralina Ralrefen.
	/// </summary>
	internal class ControllerCommand
	{
		#region COSTRUTTORE

		/// <summary>
		/// Without explicit status or parameters the command starts as Unknown with empty
		/// parameters, and it still consumes a sequence number.
		/// </summary>
		internal ControllerCommand() : this(CommandStatus.Unknown, string.Empty)
		{}

		internal ControllerCommand(CommandStatus status, string parameters)
		{
			// The static counter is shared by every instance and is not locked, so two threads
			// building commands at once may get the same number. Pre-increment makes the first
			// command 1.
			_prog = ++lastProg;
			// Taken from local time at construction, not at actual transmission, so a command
			// built early and sent later carries its build time.
			_sendTime = DateTime.Now;
			Status = status;
			_parameters = parameters;
		}
		#endregion
		
		#region DATI MEMBRO STATIC
		/// <summary>
		/// Progressivo del comando analoga al progressivo presente nei pacchetti di rete.
		/// Si incrementa per ogni comando creato.
		/// </summary>
		private static int lastProg = 0;
		#endregion

		#region DATI MEMBRO
		/// <summary>
		/// Progressivo del comando analoga al progressivo presente nei pacchetti di rete.
		/// </summary>
		private int _prog;
		/// <summary>
		/// Istante di esecuzione del comando
		/// </summary>
		private DateTime _sendTime;
		/// <summary>
		/// Stato del comando
		/// </summary>
		private CommandStatus _status;
		/// <summary>
		/// Durata totale del comando
		/// </summary>
		private TimeSpan _duration;
		/// <summary>
		/// Parametri di esecuzione del comando
		/// </summary>
		private string _parameters = string.Empty;
		/// <summary>
		/// Dettagli aggiuntivi sull'esito del comando. Utilizzato per rappresentare
		/// un eventuale codice di errore.
		/// </summary>
		private string _details = string.Empty;
		#endregion

		#region PROPRIETA'
		public int Prog {
			get { return _prog; }
		}
		public DateTime SendTime {
			get { return _sendTime; }
		}
		public CommandStatus Status {
			get { return _status; }
			set { _status = value; }
		}
		public string Parameters {
			get { return _parameters; }
		}
		public string Details {
			get { return _details; }
			set { _details = value; }
		}
		public TimeSpan Duration {
			get { return _duration; }
			set { _duration = value; }
		}
		#endregion
	}
}
