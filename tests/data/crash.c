/* Test data: libcrash.so (Android ARM64) and xenon.exe with xenon.pdb, built from this file with
   clang-14 --target=aarch64-linux-android21 -g -O0 -fPIC -ffile-compilation-dir=. -c crash.c -o a.o && ld.lld-14 -shared a.o -o libcrash.so
   clang-14 --target=x86_64-pc-windows-msvc -g -gcodeview -O0 -ffile-compilation-dir=. -c crash.c -o x.o && lld-link-14 /entry:Crash /subsystem:console /debug /pdbaltpath:%_PDB% /pdbsourcepath:. x.o /out:xenon.exe */
int Fault(int *Pointer)
{
	return *Pointer + 1;
}

int Crash(void)
{
	return Fault(0);
}
