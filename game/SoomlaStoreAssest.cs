/*
 * Four coin packs held as static fields, created with the item ids coins_pack_1 to coins_pack_4.
 */
using Soomla.Store;

public class SoomlaStoreAssest {

public static VirtualCurrencyPack PACK_1 = new VirtualCurrencyPack("coins_pack_1");
public static VirtualCurrencyPack PACK_2 = new VirtualCurrencyPack("coins_pack_2");
public static VirtualCurrencyPack PACK_3 = new VirtualCurrencyPack("coins_pack_3");
public static VirtualCurrencyPack PACK_4 = new VirtualCurrencyPack("coins_pack_4");

}
