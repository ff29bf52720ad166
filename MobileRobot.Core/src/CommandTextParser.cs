/*
 * Turns lines of text into reflective method calls on a CAN server object or its NMT member, then
 * runs them in order. Compile parses every non-empty, non-comment line of the loaded source into a
 * Command. Each Command splits off a package and an instruction, picks a target object and a
 * MethodInfo, and converts the remaining tokens into typed arguments. Lines that throw while
 * parsing are recorded by their zero-based index. Execute then invokes each stored Command,
 * records the indexes that throw and carries on. Both steps raise an event per line, so
 * SetSourceData must come before Compile, and Compile before Execute.
 */
using System;
using System.Collections.Generic;
using MobileRobot.Can;
using MobileRobot.Can.CanOpen;
using System.Text.RegularExpressions;
using System.Reflection;

namespace MobileRobot.Core
{
	/// <summary>
	/// Comando de procesamiento
	/// </summary>
	/// <param name="command">Mensaje de comando en formato MRCPv1</param>
	/// <param name="index">Índice de ubicación del comando</param>
	public delegate void CommandHandler(String command, Int32 index);

	/// <summary>
	/// Procesamiento de secuencias de comandos guardados en archivos de texto
	/// </summary>
	/// <remarks>
	/// Este procesador (parser) toma los comandos en texto plano en formato MRCPv1
	/// para convertirlos en ejecutables en la plataforma. La secuencia de comandos
	/// se puede trasladar a la plataforma mediante las instrucciones de red o mediente
	/// envío manual de parámetros. Para el análisis de la secuencia existen 2 eventos
	/// generados para notificar la compilación y la ejecución del conjunto de instrucciones.
	/// </remarks>
	public class CommandTextParser
	{
		#region Definiciones de evento

		/// <summary>
		/// Evento para el comando de compilación
		/// </summary>
		public event CommandHandler CompileCommand;

		/// <summary>
		/// Evento para el comando de ejecución
		/// </summary>
		public event CommandHandler ExecuteCommand;

		#endregion

		#region Campos internos y propiedades públicas

		/// <summary>
		/// Comando interprete
		/// </summary>
		internal class Command
		{
			#region Campos

			/// <summary>
			/// Comando original parseado
			/// </summary>
			String _command;

			/// <summary>
			/// Índice del comando
			/// </summary>
			Int32 _cmdIndex;

			/// <summary>
			/// Paquete de comando
			/// </summary>
			String _cmdPackage;

			/// <summary>
			/// Instrucción de comando
			/// </summary>
			String _cmdInstruction;

			/// <summary>
			/// Secuencia de argumentos
			/// </summary>
			List<Object> _cmdArguments;

			/// <summary>
			/// Servidor CAN
			/// </summary>
			CanOpenServer _server;

			/// <summary>
			/// Apuntador al objeto activo
			/// </summary>
			Object _objRef;

			/// <summary>
			/// Método interno activo del comando
			/// </summary>
			MethodInfo _methodInfo;

			#endregion

			#region Propiedades internas

			/// <summary>
			/// Comando de datos (solo lectura)
			/// </summary>
			internal String CommandData {
				get { return _command; }
			}

			/// <summary>
			/// Índice de origen del comando
			/// </summary>
			/// <remarke>
			/// El índice del comando es de utilidad para rastrear la línea fuente de donde
			/// se originó el comando.
			/// </remarke>
			internal Int32 Index {
				get { return _cmdIndex; }
			}

			#endregion

			#region Constructores

			/// <summary>
			/// Constructor de instanciación
			/// </summary>
			/// <param name="server">Servidor CAN</param>
			/// <param name="index">Índice de origen del comando</param>
			internal Command(CanOpenServer server, Int32 index)
			{
				// Only prepares storage. Compile uses this constructor and calls CommandParse
				// separately, so the index can still be read when parsing throws.
				_cmdArguments = new List<Object>();
				_server = server;
				_cmdIndex = index;
			}

			/// <summary>
			/// Constructor de instanciación automática
			/// </summary>
			/// <param name="server">Servidor CAN</param>
			/// <param name="index">Índice de origen del comando</param>
			/// <param name="command">Comando</param>
			internal Command(CanOpenServer server, Int32 index, String command) : this(server, index)
			{
				// Parses at construction, so a malformed command throws from the constructor
				// itself.
				CommandParse(command);
			}

			#endregion

			#region Métodos internos

			/// <summary>
			/// Parser del comando de texto
			/// </summary>
			/// <param name="command">Comando a analizar</param>
			internal void CommandParse(String command)
			{
				// Stored before any step that can throw, so CompileCommand still receives the text
				// of a failing line.
				_command = command;

				// Secuencia de distribución de texto
				List<String> commandTokens = new List<String>(command.Split(new String[] { " ", "  " }, StringSplitOptions.RemoveEmptyEntries));

				// Captura la instrucción principal
				String[] element = commandTokens[0].Split('.');
				// A first token without a dot makes element[1] throw, which Compile records as a
				// compile error. For example, "CAN.Open COM1" gives package "CAN" and instruction
				// "Open". Tabs are not separators, and runs of spaces collapse.
				_cmdPackage = element[0];
				_cmdInstruction = element[1];
				commandTokens.RemoveAt(0);

				// Indicadores de modificación de argumentos por canal de texto
				Int32 ind = 0;
				// pos and end hold the token indexes of the latest opening and closing quote. Both
				// start at 0, so a span is merged only once a closing quote lies after an opening
				// one.
				Int32 pos = 0;
				Int32 end = 0;

				// Reorganiza texto acorde al modelo discreto/canal/discreto
				while (ind < commandTokens.Count) {
					String token = commandTokens[ind];
					if (token.StartsWith("'")) {
						commandTokens[ind] = token.Substring(1);
						pos = ind;
						token = commandTokens[ind];
					}
					if (token.EndsWith("'")) {
						commandTokens[ind] = token.Remove(token.Length - 1);
						end = ind;
						token = commandTokens[ind];
					}
					// Example: the tokens 'a, b and c' become a, b and c with pos 0 and end 2, so
					// the three are joined into "a b c" at index 0. A single token like 'x' has
					// pos equal to end and only loses its quotes. The original spacing inside
					// quotes is lost.
					if (pos < end) {
						String[] arrayTemp = commandTokens.GetRange(pos, end - pos + 1).ToArray();
						commandTokens.RemoveRange(pos, end - pos + 1);
						commandTokens.Insert(pos, String.Join(" ", arrayTemp));
						// ind returns to the merged token, and the ind++ below moves past it. pos
						// and end are cleared for the next quoted span.
						ind = pos;

						pos = 0;
						end = 0;
					}
					ind++;
				}

				switch (_cmdPackage) {
					// Instrucciones directas del Servidor CAN
					case "CAN":
						_objRef = _server;
						switch (_cmdInstruction) {
							case "Send":
							case "SendMessage":
								_cmdInstruction = "SendMessage";
								// Send is an alias. The overload with exactly one parameter is
								// chosen, matching the single CanOpenMessage argument built below.
								_methodInfo = SearchMethod(1);
								break;

							default:
								// Other CAN instructions gain a "Can" prefix, so CAN.Init becomes
								// CanInit, and are looked up by name alone.
								_cmdInstruction = "Can" + _cmdInstruction;
								_methodInfo = SearchMethod();
								break;
						}
						break;
					// Instrucciones del NMT
					case "NMT":
						_objRef = _server.NMT;
						// NMT overloads are told apart by the number of remaining tokens. For
						// example, "NMT.StartRemoteNode 5" has one token and selects the
						// one-parameter StartRemoteNode.
						_methodInfo = SearchMethod(commandTokens.Count);
						break;
					// Instrucciones del PDO
					case "PDO":
						_objRef = _server.PDO;
						break;
					// Instrucciones del SDO
					case "SDO":
						_objRef = _server.SDO;
						break;
					// Instrucciones del LMT
					case "LMT":
						_objRef = _server.LMT;
						break;
					// An unknown package leaves _methodInfo null, so the check at the end rejects
					// the line.
					default:
						// Otros
						break;
				}

				// Establece el argumento estándar
				if (commandTokens.Count > 0) {
					// Tokens are converted according to the final instruction name. Missing tokens
					// or text that does not parse throw here and count as compile errors. Unlisted
					// instructions get no arguments, and a count that does not fit the method
					// fails only later, in Invoke.
					switch (_cmdInstruction) {
						case "CanOpen":
							_cmdArguments.Add(commandTokens[0]);
							break;
						case "CanInit":
							// Expects the order speed, port speed, flag. Enum names match
							// case-insensitively, and extra tokens are ignored.
							_cmdArguments.Add(Enum.Parse(typeof(BaudSpeed), commandTokens[0], true));
							_cmdArguments.Add(Enum.Parse(typeof(PortSpeed), commandTokens[1], true));
							_cmdArguments.Add(Boolean.Parse(commandTokens[2]));
							break;
						case "CanSleep":
							_cmdArguments.Add(Int32.Parse(commandTokens[0]));
							break;
						case "EnterPreOperational":
						case "ResetCommunication":
						case "StartRemoteNode":
						case "StopRemoteNode":
						case "ResetNode":
							_cmdArguments.Add(Byte.Parse(commandTokens[0]));
							break;
						case "SendMessage":
							// All tokens, not just the first, are handed to CanOpenMessage.Parse.
							_cmdArguments.Add(CanOpenMessage.Parse(commandTokens.ToArray()));
							break;
						default:
							break;
					}
				}

				// Thrown after argument conversion, so a line whose method was not found is still
				// recorded as a compile error.
				if (_methodInfo == null)
					throw new Exception("Command \"" + command + "\" syntax error");
			}

			/// <summary>
			/// Busca el método coincidente con el nombrado
			/// </summary>
			private MethodInfo SearchMethod()
			{
				Type t = _objRef.GetType();
				// Type.GetMethod(String) matches public methods case-sensitively and throws
				// AmbiguousMatchException when the name is overloaded, which surfaces as a compile
				// error.
				return t.GetMethod(_cmdInstruction);
			}

			/// <summary>
			/// Busca el método coincidente con el nombrado y la cantidad de argumentos
			/// </summary>
			/// <param name="argumentsCount">Cantidad de argumentos</param>
			private MethodInfo SearchMethod(Int32 argumentsCount)
			{
				Type t = _objRef.GetType();
				// Only public instance methods declared on the target's own type are searched, so
				// inherited ones are never found. The first match in reflection order is returned.
				MethodInfo[] methods = t.GetMethods(BindingFlags.DeclaredOnly |
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
				for (Int32 ind = 0; ind < methods.Length; ind++) {
					MethodInfo method = methods[ind];
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name == _cmdInstruction && parameters.Length == argumentsCount)
						return method;
				}
				return null;
			}

			/// <summary>
			/// Instrucción de ejecución
			/// </summary>
			internal void Execute()
			{
				// Exceptions thrown by the target arrive wrapped in TargetInvocationException, and
				// a wrong argument count throws from Invoke itself. The parser's Execute catches
				// either.
				_methodInfo.Invoke(_objRef, _cmdArguments.ToArray());
			}

			#endregion
		}

		/// <summary>
		/// Registro de los comandos parseados y compilados
		/// </summary>
		List<Command> _commandStack;

		/// <summary>
		/// Secuencia de comandos a evaluar
		/// </summary>
		String[] _sourceData;

		/// <summary>
		/// Secuencia de comandos a evaluar (solo lectura)
		/// </summary>
		public String[] SourceData {
			get { return _sourceData; }
		}

		/// <summary>
		/// Registro de errores de compilación
		/// </summary>
		List<Int32> _compileErrors;

		/// <summary>
		/// Registro de errores de compilación (solo lectura)
		/// </summary>
		public Int32[] CompileErrorLine {
			// Returns a copy, so callers cannot change the recorded list. The values are
			// zero-based positions in SourceData.
			get { return _compileErrors.ToArray(); }
		}

		/// <summary>
		/// Registro de errores de ejecución
		/// </summary>
		List<Int32> _executeErrors;

		/// <summary>
		/// Registro de errores de ejecución (solo lectura)
		/// </summary>
		public Int32[] ExecuteErrorLine {
			get { return _executeErrors.ToArray(); }
		}

		/// <summary>
		/// Servidor en proceso activo
		/// </summary>
		CanOpenServer _server;

		#endregion

		#region Constructores

		/// <summary>
		/// Constructor de instancia
		/// </summary>
		/// <param name="server">Servidor CAN Open</param>
		public CommandTextParser(CanOpenServer server)
		{
			_commandStack = new List<Command>();
			_compileErrors = new List<Int32>();
			_executeErrors = new List<Int32>();
			_server = server;
		}

		#endregion

		#region Métodos públicos

		/// <summary>
		/// Carga la secuencia de datos
		/// </summary>
		/// <param name="commands">Comandos en el formato MRCP</param>
		public void SetSourceData(params String[] commands)
		{
			_sourceData = commands;
		}

		/// <summary>
		/// Carga la secuencia de datos
		/// </summary>
		/// <param name="commandStream">Flujo de datos</param>
		/// <param name="splitter">Separador de líneas</param>
		public void SetSourceData(String commandStream, String splitter)
		{
			// StringSplitOptions.None keeps empty lines so that indexes match source line
			// positions. Compile then skips those lines.
			_sourceData = commandStream.Split(new String[] { splitter }, StringSplitOptions.None);
		}

		/// <summary>
		/// Compila el código guardado
		/// </summary>
		public Boolean Compile()
		{
			// Both lists are reset, so each Compile replaces the previous result instead of
			// appending to it.
			_compileErrors.Clear();
			_commandStack.Clear();
			for (Int32 ind = 0; ind < _sourceData.Length; ind++) {
				String cmd = _sourceData[ind];

				// Ignora cadenas vacías
				if (cmd == String.Empty)
					continue;

				// Remueve los comentarios ("\s*\;.*")
				Regex rex = new Regex(@"\s*\;.*");
				// From a semicolon to the end of the line is a comment. A line left with only
				// spaces is skipped.
				cmd = rex.Replace(cmd, String.Empty);
				if (cmd.Trim() == String.Empty)
					continue;

				// Parsea la instrucción
				Command tempCmd = new Command(_server, ind);

				// Lanza un error de compilación en caso de encontrarse.
				try {
					tempCmd.CommandParse(cmd);
					_commandStack.Add(tempCmd);
				}
				catch {
					// The event below is raised for failing lines too, so handlers need
					// CompileErrorLine to know whether a line parsed.
					_compileErrors.Add(tempCmd.Index);
				}

				// Envía el evento de compilación
				if (CompileCommand != null)
					CompileCommand(tempCmd.CommandData, tempCmd.Index);
			}
			return (_compileErrors.Count == 0);
		}

		/// <summary>
		/// Ejecuta el proceso compilado
		/// </summary>
		public Boolean Execute()
		{
			// Error en compilación
			_executeErrors.Clear();
			// Also false when every line was blank, a comment or failed to compile, or when
			// Compile has not run.
			if (_commandStack.Count == 0)
				return false;

			foreach (Command commandLine in _commandStack) {
				// Registra un error de ejecución en caso de encontrarse.
				try {
					// One failing command does not stop the rest: its index is recorded and the
					// loop continues.
					commandLine.Execute();
				}
				catch {
					_executeErrors.Add(commandLine.Index);
				}

				// Envía el evento de ejecución
				if (ExecuteCommand != null)
					ExecuteCommand(commandLine.CommandData, commandLine.Index);
			}
			return (_executeErrors.Count == 0);
		}

		/// <summary>
		/// Ejecuta un comando directo en el parser
		/// </summary>
		/// <param name="command">Comando de programa</param>
		public void DoCommand(String command)
		{
			// Uses index 0 with no try block. Parse and invocation errors reach the caller
			// directly, no events are raised, and neither the error lists nor the compiled
			// commands are touched.
			Command commandLine = new Command(_server, 0, command);
			commandLine.Execute();
		}

		#endregion
	}
}
