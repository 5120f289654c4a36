// Stand-in for the robot controller: a console program that serves the controller's ports on
// 127.0.0.1 until it is stopped (Ctrl+C). See Controller.cs.
StandIn.Controller.Start().WaitForShutdown();
