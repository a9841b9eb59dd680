// The start: builds the game's scene and runs the commands typed on standard input (see README.md).
using System;

var cena = new Cena();
for (string linha; (linha = Console.ReadLine()) != null;)
	Console.Write(cena.Comando(linha));
