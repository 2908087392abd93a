using System.Runtime.InteropServices;

// The game's types. The code reaches their members only through byte offsets (see DESIGN.md);
// the sizes leave room for 8-byte pointers at the offsets laid out for 4-byte ones.
[StructLayout(LayoutKind.Sequential, Size = 24)]
struct Vector { }

[StructLayout(LayoutKind.Sequential, Size = 112)]
struct Bullet { }

[StructLayout(LayoutKind.Sequential, Size = 88)]
struct Tank { }

[StructLayout(LayoutKind.Sequential, Size = 56)]
struct Triangle { }

[StructLayout(LayoutKind.Sequential, Size = 31712)]
struct Terrain { }

[StructLayout(LayoutKind.Sequential, Size = 56)]
struct World { }

// The C and C++ runtime types the file only points to.
struct _iobuf { }
struct _Ctypevec { }
struct _Cvtvec { }
struct lconv { }
struct bad_cast { }
struct _s__ThrowInfo { }
struct HINSTANCE__ { }

namespace std
{
	struct _Locinfo { }
	struct _Lockit { }
	struct _Mutex { }
	struct _String_base { }
	struct _Timevec { }
	struct ostreambuf_iterator { }
	struct num_put { }
	struct istreambuf_iterator { }
	struct num_get { }
	struct numpunct { }
	struct c { }
	struct basic_string { }
	struct ctype { }
	struct ios_base { }
	struct basic_ostream { public struct sentry { } }
	struct locale { public struct facet { } public struct id { } }
	struct basic_istream { public struct sentry { } }
	struct allocator { }
	struct basic_ios { }
	struct basic_streambuf { }
	struct _String_val { }
}
