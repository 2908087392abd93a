using System;
using System.IO;
using System.Runtime.InteropServices;

partial class Module
{
	const uint GLUT_RGB = 0x0000;
	const uint GLUT_DOUBLE = 0x0002;
	const uint GLUT_DEPTH = 0x0010;
	const uint GL_COLOR_BUFFER_BIT = 0x4000;
	const uint GL_DEPTH_BUFFER_BIT = 0x0100;

	// The window and the camera; xprev stays 0 until the first drag event.
	public static int xprev, yprev;
	public static int width = 600, height = 600;
	public static double theta = 0.6, phi = 0.8;
	public static double thetaStep = 0.05, phiStep = 0.05;

	static unsafe World* world;
	static uint texture;

	// GLUT keeps only the function pointers, so the delegates stay referenced here.
	static DisplayFunc displayCallback;
	static SizeFunc reshapeCallback, motionCallback;
	static KeyboardFunc keyboardCallback;

	public static unsafe void Main(string[] args)
	{	// hand the program's arguments to main as C strings
		sbyte** argv = stackalloc sbyte*[args.Length + 2];
		argv[0] = (sbyte*)Marshal.StringToHGlobalAnsi(Environment.ProcessPath);
		for (int n = 0; n < args.Length; ++n)
			argv[n + 1] = (sbyte*)Marshal.StringToHGlobalAnsi(args[n]);
		argv[args.Length + 1] = null;
		main(args.Length + 1, argv);
	}

	public static unsafe int main(int argc, sbyte** argv)
	{
		glutInit(&argc, argv);
		glutInitDisplayMode(GLUT_DOUBLE | GLUT_RGB | GLUT_DEPTH);
		glutInitWindowSize(width, height);
		fixed (byte* title = "Tanks\0"u8)
			glutCreateWindow((sbyte*)title);
		init();
		loadTexture((sbyte*)Marshal.StringToHGlobalAnsi(Path.Combine(AppContext.BaseDirectory, "terrain.raw")));
		srand((uint)time(null));
		world = World_ctor((World*)Module.@new(56));
		glutDisplayFunc(displayCallback = display);
		glutReshapeFunc(reshapeCallback = reshape);
		glutMotionFunc(motionCallback = motion);
		glutKeyboardFunc(keyboardCallback = keyboard);
		glutMainLoop();
		return 0;
	}

	public static unsafe void loadTexture(sbyte* fileName)
	{	// the 64 x 64 RGB terrain texture; texture stays 0 when the file can't be opened
		_iobuf* file;
		fixed (byte* mode = "rb\0"u8)
			file = fopen(fileName, (sbyte*)mode);
		if (file == null)
			return;
		void* pixels = malloc(64 * 64 * 3);
		fread(pixels, 1, 64 * 64 * 3, file);
		fclose(file);
		uint name;
		glGenTextures(1, &name);
		glBindTexture(GL_TEXTURE_2D, name);
		glTexParameteri(GL_TEXTURE_2D, 0x2801, 0x2601);	// GL_TEXTURE_MIN_FILTER, GL_LINEAR
		glTexParameteri(GL_TEXTURE_2D, 0x2800, 0x2601);	// GL_TEXTURE_MAG_FILTER, GL_LINEAR
		glTexEnvi(0x2300, 0x2200, 0x2100);	// GL_TEXTURE_ENV, GL_TEXTURE_ENV_MODE, GL_MODULATE
		glTexImage2D(GL_TEXTURE_2D, 0, 0x1907, 64, 64, 0, 0x1907, 0x1401, pixels);	// GL_RGB, GL_UNSIGNED_BYTE
		free(pixels);
		texture = name;
	}

	public static unsafe void display()
	{	// orbit camera around the terrain centre, then the world
		glClear(GL_COLOR_BUFFER_BIT | GL_DEPTH_BUFFER_BIT);
		glLoadIdentity();
		double centre = 31 / 6.0;
		Vector eye;
		direction(&eye, theta, phi, 16.0);
		gluLookAt(centre + *operator_index(&eye, 0), 2.0 + *operator_index(&eye, 1), centre + *operator_index(&eye, 2),
			centre, 2.0, centre, 0.0, 1.0, 0.0);
		World_moveBullet(world);
		World_draw(world);
		glutSwapBuffers();
	}

	public static unsafe void keyboard(byte key, int x, int y)
	{
		switch ((char)key)
		{
			case 'a': World_decPhi_const(world); break;
			case 'd': World_incPhi_const(world); break;
			case 'w': World_incTheta_const(world); break;
			case 's': World_decTheta_const(world); break;
			case '+': case '=': World_incGunPower(world); break;
			case '-': World_decGunPower(world); break;
			case ' ': World_fireBullet(world); break;
			case (char)27: exit(0); break;
		}
	}
}
