/*
 * Plain holder for bundleId, projectName and nameSpace strings, with no logic.
 */
using System;

public class VOProject {
	
	public String bundleId;
	public String projectName;
	public String nameSpace;
}
