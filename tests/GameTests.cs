using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

public unsafe class GameTests
{
	/// <summary>
	/// The fields read below reach offset 48 plus a pointer, which the 56 bytes cover.
	/// </summary>
	static World* newWorld() => Module.World_ctor((World*)Module.@new(56));

	/// <summary>
	/// The tank array's pointer sits at offset 12, and tanks are 88 bytes apart.
	/// </summary>
	static Tank* tank(World* world, int n) => (Tank*)(*(byte**)((byte*)world + 12) + n * 88);

	static double component(Vector* v, int n) => *Module.operator_index(v, n);

	// GLUT starts once and its context is current on one thread only, so the checks that draw
	// run there, one at a time.
	static readonly BlockingCollection<Action> windowWork = openWindow();

	static BlockingCollection<Action> openWindow()
	{
		BlockingCollection<Action> work = new();
		new Thread(() =>
		{
			int argc = 1;
			fixed (byte* name = "tests\0"u8, title = "Tanks\0"u8)
			{
				sbyte* argv = (sbyte*)name;
				Module.glutInit(&argc, &argv);
				Module.glutInitDisplayMode(0x0012);
				Module.glutCreateWindow((sbyte*)title);
			}
			foreach (Action check in work.GetConsumingEnumerable())
				check();
		}) { IsBackground = true }.Start();
		return work;
	}

	/// <summary>
	/// Blocks until the check has run on the window thread, then rethrows its failure here with the
	/// original stack trace.
	/// </summary>
	static void inWindow(Action check)
	{
		ExceptionDispatchInfo failure = null;
		using ManualResetEventSlim done = new();
		windowWork.Add(() =>
		{
			try { check(); }
			catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
			done.Set();
		});
		done.Wait();
		failure?.Throw();
	}

	[DllImport("libGL.so.1")] static extern void glFeedbackBuffer(int size, uint type, float* buffer);
	[DllImport("libGL.so.1")] static extern int glRenderMode(uint mode);

	static float drawnTop(Tank* t)
	{	// the highest point that Tank_draw draws, in units above the tank, from GL's feedback
		Vector v;
		Module.Tank_setLocation(t, Module.Vector_ctor(&v, 0.0, -1.0, 0.0));
		Module.glViewport(0, 0, 200, 200);
		// If Tank_draw overflows the 20000 floats, glRenderMode returns a negative count, the loop
		// never runs and the result is 0.
		float* buffer = stackalloc float[20000];
		glFeedbackBuffer(20000, 0x0600, buffer);	// GL_2D
		glRenderMode(0x1C01);	// GL_FEEDBACK
		Module.Tank_draw(t);
		int count = glRenderMode(0x1C00);	// GL_RENDER
		float top = 0;
		for (int n = 0; n < count; )
		{
			float token = buffer[n++];	// a polygon's vertex count follows its token; a point has one vertex, a line two
			// A GL_2D vertex is two floats, x then y, so buffer[n + 1] is y. Top starts at 0, so
			// nothing below the tank's base counts.
			for (int vertices = token == 0x0703 ? (int)buffer[n++] : token == 0x0701 ? 1 : 2; vertices > 0; --vertices, n += 2)
				top = Math.Max(top, buffer[n + 1]);
		}
		// With the 200-pixel viewport and identity matrices, window y = (ndc + 1) * 100, so with
		// the tank at y = -1 a point 1.55 above it reads 155.
		return top / 100;
	}

	[Fact]
	public void AimKeysTurnTheCurrentTankAndWrap()
	{
		World* world = newWorld();
		*(int*)((byte*)world + 36) = 1;
		Module.World_incTheta_const(world);
		Module.World_decPhi_const(world);
		Assert.Equal(Math.PI / 4 + 0.05, Module.getTheta(tank(world, 1)), 9);
		Assert.Equal(6.283185306 - 0.05, Module.getPhi(tank(world, 1)), 9);
		Assert.Equal(Math.PI / 4, Module.getTheta(tank(world, 0)), 9);
		Module.World_decTheta_const(world);
		Module.World_incPhi_const(world);
		Module.World_incPhi_const(world);
		Assert.Equal(Math.PI / 4, Module.getTheta(tank(world, 1)), 9);
		// Six digits, because wrapping by 2π instead of 6.283185306 moves the result by about
		// 1.2e-9.
		Assert.Equal(0.05, Module.getPhi(tank(world, 1)), 6);
	}

	[Fact]
	public void GunPowerStopsAtZeroAndFortyFive()
	{
		World* world = newWorld();
		for (int n = 0; n < 30; ++n)
			Module.World_incGunPower(world);
		Assert.Equal(45, Module.Tank_getGunPower(tank(world, 0)));
		inWindow(() => Assert.Equal(1.55, drawnTop(tank(world, 0)), 3));
		for (int n = 0; n < 50; ++n)
			Module.World_decGunPower(world);
		Assert.Equal(0, Module.Tank_getGunPower(tank(world, 0)));
	}

	[Fact]
	public void FiringMakesOneShellAlongTheBarrel()
	{
		World* world = newWorld();
		for (int n = 0; n < 4; ++n)
			Module.World_incPhi_const(world);
		Module.World_incGunPower(world);
		Module.World_fireBullet(world);
		Bullet* bullet = *(Bullet**)((byte*)world + 4);
		Assert.Equal(1, *((byte*)world + 40));
		Vector velocity, location, start;
		Module.getVelocity(bullet, &velocity);
		double speed = 21 * 0.5, theta = Math.PI / 4, phi = 0.2;
		// With phi 0.2 and speed 10.5: x ≈ 7.277, y ≈ 7.425, z ≈ 1.475.
		Assert.Equal(Math.Cos(theta) * Math.Cos(phi) * speed, component(&velocity, 0), 6);
		Assert.Equal(Math.Sin(theta) * speed, component(&velocity, 1), 6);
		Assert.Equal(Math.Cos(theta) * Math.Sin(phi) * speed, component(&velocity, 2), 6);
		Assert.True(Module.operator_eq(Module.getLocation(bullet, &location), Module.getTankLocation(tank(world, 0), &start)));

		// A second shot while the byte at 40 is still 1 must neither replace the shell nor re-aim
		// it.
		Module.World_incPhi_const(world);
		Module.World_fireBullet(world);
		Assert.True(bullet == *(Bullet**)((byte*)world + 4));
		Assert.True(Module.operator_eq(Module.getVelocity(bullet, &location), &velocity));
	}

	[Fact]
	public void TerrainTrianglesStandOnTheGridHeights()
	{
		Terrain* terrain = *(Terrain**)((byte*)newWorld() + 48);
		double* grid = Module.getgrid(terrain);
		Triangle** table = Module.getpdata(terrain);
		// Two triangles per cell of the 32-by-32 grid: 31 * 31 * 2 = 1922.
		Assert.Equal(1922, *(int*)((byte*)terrain + 31696) * *(int*)((byte*)terrain + 31700));
		for (int n = 0; n < 1922; ++n)
		{
			Vector* vertices = *(Vector**)((byte*)table[n] + 48);
			for (int k = 0; k < 3; ++k)
			{
				Vector* vertex = (Vector*)((byte*)vertices + k * 24);
				// Vertices lie 1/3 apart, so x * 3 rounds to the grid row and z * 3 to the column;
				// rounding absorbs thirds that aren't exact.
				int i = (int)Math.Round(component(vertex, 0) * 3), j = (int)Math.Round(component(vertex, 2) * 3);
				Assert.InRange(i, 0, 31);
				Assert.InRange(j, 0, 31);
				Assert.Equal(grid[i * 32 + j], component(vertex, 1));
			}
		}
	}

	[Fact]
	public void DragTurnsTheCameraWithinLimits()
	{
		inWindow(() =>
		{
			Module.motion(100, 100);
			Assert.Equal(0.8, Module.phi);
			Assert.Equal(0.6, Module.theta);
			Module.motion(130, 100);
			Assert.Equal(0.8 + 30 / 600.0 * 3.141592653, Module.phi, 9);
			Module.motion(400, 100);
			Assert.Equal(0.8 + 30 / 600.0 * 3.141592653, Module.phi, 9);
			Module.motion(400, 190);
			Assert.Equal(0.6 + 90 / 600.0 * 3.141592653, Module.theta, 9);
			Module.motion(400, 280);
			Assert.Equal(1.3962634013333333, Module.theta);
		});
	}

	[Fact]
	public void LeastPositiveSkipsValuesThatAreNotPositive()
	{
		Assert.Equal(0.5, Module.leastPositive(0.5, -1.0, 2.0));
		Assert.Equal(0.5, Module.leastPositive(2.0, 0.5, -1.0));
		Assert.Equal(2.0, Module.leastPositive(-1.0, 0.0, 2.0));
		Assert.Equal(1.0, Module.leastPositive(3.0, 2.0, 1.0));
		Assert.Equal(-1.0, Module.leastPositive(0.0, -1.0, -2.0));
	}

	[Fact]
	public void ClosestEdgeSnapsToTheNearestThird()
	{
		// Snaps to the nearest third: 2.15 * 3 = 6.45 rounds to 6, giving 2.0; 2.25 * 3 = 6.75
		// rounds to 7, giving 7/3.
		Assert.Equal(2.0, Module.World_findClosestEdge(null, 2.1), 9);
		Assert.Equal(2.0, Module.World_findClosestEdge(null, 2.15), 9);
		Assert.Equal(1.0 / 3 + 2.0, Module.World_findClosestEdge(null, 2.25), 9);
		Assert.Equal(3.0, Module.World_findClosestEdge(null, 2.9), 9);
		Assert.Equal(5.0, Module.World_findClosestEdge(null, 5.0), 9);
	}

	static Bullet* fireFrom(World* world, double x, double y, double z, double vx, double vy)
	{	// fire, then put the shell at (x, y, z) moving along (vx, vy, 0)
		Module.World_fireBullet(world);
		Bullet* bullet = *(Bullet**)((byte*)world + 4);
		Vector v;
		Module.setLocation(bullet, Module.Vector_ctor(&v, x, y, z));
		Module.setVelocity(bullet, Module.Vector_ctor(&v, vx, vy, 0.0));
		// The cap of 100 steps stops a shell that never lands from hanging the test.
		for (int n = 0; n < 100 && *((byte*)world + 40) != 0; ++n)
			Module.World_moveBullet(world);
		return bullet;
	}

	[Fact]
	public void ShellBlowsACraterKillsTheTankThereAndPassesTheTurn()
	{
		World* world = newWorld();
		Terrain* terrain = *(Terrain**)((byte*)world + 48);
		double* grid = Module.getgrid(terrain);
		Vector v;
		Module.Tank_setLocation(tank(world, 0), Module.Vector_ctor(&v, 0.0, grid[0], 0.0));
		Module.Tank_setLocation(tank(world, 1), Module.Vector_ctor(&v, 5.0, grid[15 * 32 + 15], 5.0));
		Module.Tank_setLocation(tank(world, 2), Module.Vector_ctor(&v, 31 / 3.0, grid[31 * 32 + 31], 31 / 3.0));
		double[] before = new double[32 * 32];
		for (int n = 0; n < before.Length; ++n)
			before[n] = grid[n];

		fireFrom(world, 5.0, grid[15 * 32 + 15] + 0.01, 5.0, 0.0, -1.0);

		Assert.Equal(0, *((byte*)world + 40));
		Assert.False(Module.isAlive(tank(world, 1)));
		Assert.True(Module.isAlive(tank(world, 0)) && Module.isAlive(tank(world, 2)));
		// Tank 1 is dead, so the turn passes from 0 straight to 2.
		Assert.Equal(2, *(int*)((byte*)world + 36));
		// Cell (13, 17) is about 2.83 cells from the hit and drops by 1; cells 3 away stay as they
		// were.
		Assert.Equal(Math.Max(before[13 * 32 + 17] - 1.0, 0.0), grid[13 * 32 + 17], 9);
		Assert.Equal(Math.Max(before[15 * 32 + 15] - 1.0, 0.0), grid[15 * 32 + 15], 9);
		Assert.Equal(before[15 * 32 + 18], grid[15 * 32 + 18]);
		Assert.Equal(before[12 * 32 + 15], grid[12 * 32 + 15]);
		// 62 triangles per row, two per cell: this is the first triangle of cell (15, 15), whose
		// vertex must follow the lowered height.
		Vector* vertices = *(Vector**)((byte*)Module.getpdata(terrain)[15 * 62 + 15 * 2] + 48);
		Assert.Equal(grid[15 * 32 + 15], component(vertices, 1));
	}

	[Fact]
	public void ShellOffTheFieldEndsTheShotWithoutACrater()
	{
		World* world = newWorld();
		double* grid = Module.getgrid(*(Terrain**)((byte*)world + 48));
		double[] before = new double[32 * 32];
		for (int n = 0; n < before.Length; ++n)
			before[n] = grid[n];

		fireFrom(world, 0.01, 20.0, 5.0, -1.0, 0.0);

		Assert.Equal(0, *((byte*)world + 40));
		Assert.Equal(1, *(int*)((byte*)world + 36));
		for (int n = 0; n < before.Length; ++n)
			Assert.Equal(before[n], grid[n]);
	}
}
