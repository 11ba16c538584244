/* Stand-in for the messaging server's native library jalribexad.dll / jalribexad32.dll: its own
 * install of failover and receive connectors (FailoverConnectorInstall, ReceiveConnectorInstall,
 * ReceiveConnectorDelete). Built into the same libjalribexad.so as jalribexad.c. */
