/*
 * Holds the enums shared by the controllers: screen states, shop tabs, audio keys and the kinds
 * passed to f_BaxAllFruits.
 */
using UnityEngine;

public class Enums  {
	public enum ViewState{none,menu,startGame,shop,tutorial,buyApple}
	public enum ViewShop{swords,skin,magic}
	public enum KeysAudio{none, musicMenu, musicBoy, musicShop, buttonClick, buttonSelected, buttonBuyItem, fruitSplash, bombIdle, bombAction}
	public enum TypeBaxFruits{standar,bomb,skill}
}
