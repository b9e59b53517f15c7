/*
 * Make returns a new random GUID as 32 hexadecimal digits without hyphens.
 */
using System;

// ランキング用のユーザーキー（DynamoDB のハッシュキー）を作る
public class MakeUserKey {

	public string Make () {
		return Guid.NewGuid ().ToString ("N");
	}
}
