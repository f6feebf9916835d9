/*
 * Prints a random V4 UUID, a V5 UUID and SHA-256 digest of the first argument (or "JEF"), then the
 * output of the shell's ver command.
 */
using System;
using System.Security.Cryptography;
using static CalleTo.JEF.JEF;

string name = args.Length > 0 ? args[0] : "JEF";
Console.WriteLine("V4 UUID: " + Security.UUID.CreateV4().Get());
Console.WriteLine("V5 UUID of " + name + ": " + Security.UUID.CreateV5(name).Get());
using (SHA256 sha256 = SHA256.Create())
    Console.WriteLine("SHA-256 of " + name + ": " + Security.ComputeHash(name, sha256));
Console.Write("cmd /C ver: " + CMD.ExecuteCommand("ver"));
