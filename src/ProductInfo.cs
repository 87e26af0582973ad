using UnityEngine;

public class ProductInfo : ProductModel.ItemBase
{
	public E_ProductType type; 
    public int cost;
	
	//CONSUMABLE AND NON CONSUMABLE    
    public int amount;
	//LEVELED
    public int level;
    public float modifier;
    public int numberOfLevels;
}
