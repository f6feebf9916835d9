@echo off
rem Stand-in for PowerShell, which Wine lacks: it runs nothing and only appends the command line
rem it was given to %TEMP%\Powershell.log, for a caller to read.
echo %*>>"%TEMP%\Powershell.log"
