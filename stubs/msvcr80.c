/* Stand-in for the Microsoft C runtime (msvcr80.dll) on Linux: it defines the C++ operators
   new and delete under the names the game imports, and links libc, which serves every other
   C runtime function the game imports (malloc, free, fopen, fread, rand, srand, time, exit...)
   under its own name. */
#include <stdlib.h>

void *new(unsigned int size)
{
	return malloc(size);
}

void delete(void *ptr)
{
	free(ptr);
}
