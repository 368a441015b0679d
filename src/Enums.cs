/*
 * Static lookup tables: starsLimits holds three ascending thresholds for each of 30 levels,
 * matching starsOnEachLevel, and the coin and price tables have three rows each.
 */
using UnityEngine;

public class Enums {
	
	
	public static int[,] starsLimits=new int[,] {{60,70,80},{63,70,80},{60,70,80},{60,70,80},{60,70,80},{65,75,85},{60,70,80},{62,70,80},{66,74,84},
		{57,62,65},{50,55,60},{42,45,48},{54,56,61},{54,59,65},{57,61,66},{56,61,66},{57,64,69},{60,70,80},{60,70,80},{58,60,63},{65,71,78},{51,57,67},
		{52,60,64},{59,64,68},{65,73,79},{46,55,65},{65,70,77},{68,72,77},{72,77,84},{75,80,85}};
	
	public static int[,] coinsPerLevel=new int[,] {{100,150,200,250,100},{200,300,400,500,200},{500,600,700,800,500}};
	
	public static int[,] weaponPrices=new int[,]{{350,450},{1000,1200},{1500,1900}};
	
	public static int[,] armorPrices=new int[,]{{500,600},{1200,1500},{1600,2000}};

}
