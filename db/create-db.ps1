# Builds the program's database: <databasename>.mdb with password <dbpwd> (both read from
# src/Properties/Resources.resx), the tables and rows of db/schema.sql, and the print templates
# db/templates/*.docx stored in the table of print templates (name = file name without .docx).
#
# Run it in 32-bit Windows PowerShell (the Jet 4.0 provider is 32-bit only):
#   C:\Windows\SysWOW64\WindowsPowerShell\v1.0\powershell.exe -ExecutionPolicy Bypass -File db\create-db.ps1 [-OutDir <folder>] [-Force]
# OutDir defaults to the output folder of "dotnet build src/SYNOLOR.csproj". An existing .mdb is
# replaced only with -Force.
param(
    [string]$OutDir = (Join-Path $PSScriptRoot '..\src\bin\Debug\net48'),
    [switch]$Force
)
$ErrorActionPreference = 'Stop'

if ([IntPtr]::Size -ne 4) {
    throw 'Run this script in 32-bit Windows PowerShell (SysWOW64): Jet 4.0 exists only for 32-bit processes.'
}

$utf8 = New-Object System.Text.UTF8Encoding $false
[xml]$resx = [System.IO.File]::ReadAllText((Join-Path $PSScriptRoot '..\src\Properties\Resources.resx'), $utf8)
function Get-Resource([string]$name) {
    ($resx.root.data | Where-Object { $_.name -eq $name }).value
}
$dbName = Get-Resource 'databasename'
$dbPwd = Get-Resource 'dbpwd'

New-Item -ItemType Directory -Force -Path $OutDir | Out-Null
$mdb = Join-Path (Resolve-Path $OutDir).Path "$dbName.mdb"
if (Test-Path $mdb) {
    if (-not $Force) { throw "$mdb already exists. Use -Force to replace it." }
    Remove-Item $mdb
}

$conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=$mdb;Jet OLEDB:Database Password=$dbPwd"
$catalog = New-Object -ComObject ADOX.Catalog
$catalog.Create("$conStr;Jet OLEDB:Engine Type=5") | Out-Null
$catalog.ActiveConnection.Close()
[System.Runtime.InteropServices.Marshal]::ReleaseComObject($catalog) | Out-Null

Add-Type -AssemblyName System.Data
$con = New-Object System.Data.OleDb.OleDbConnection $conStr
$con.Open()
try {
    # Comments ("--" to the end of the line) are removed, the rest is split on ";".
    $sql = [System.IO.File]::ReadAllText((Join-Path $PSScriptRoot 'schema.sql'), $utf8)
    $sql = [regex]::Replace($sql, '--[^\r\n]*', '')
    foreach ($statement in $sql.Split(';')) {
        $statement = $statement.Trim()
        if ($statement -eq '') { continue }
        $cmd = $con.CreateCommand()
        $cmd.CommandText = $statement
        try {
            $cmd.ExecuteNonQuery() | Out-Null
        } catch {
            throw "schema.sql failed: $($_.Exception.Message)`n$statement"
        }
    }

    # This file is saved as UTF-8 with BOM, so Windows PowerShell reads the names below as written.
    $insert = 'insert into 打印模板 (名称,内容) values (@a,@b)'
    foreach ($file in Get-ChildItem -Path (Join-Path $PSScriptRoot 'templates') -Filter '*.docx') {
        $cmd = $con.CreateCommand()
        $cmd.CommandText = $insert
        $cmd.Parameters.AddWithValue('@a', $file.BaseName) | Out-Null
        $cmd.Parameters.AddWithValue('@b', [System.IO.File]::ReadAllBytes($file.FullName)) | Out-Null
        $cmd.ExecuteNonQuery() | Out-Null
        Write-Host "template: $($file.Name)"
    }
} finally {
    $con.Close()
}
Write-Host "created: $mdb"
