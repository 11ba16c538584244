/* Stand-in for the messaging server's native library jalribexad.dll / jalribexad32.dll: the cloud
 * mailbox's per-user configuration (Get/SetUserConfiguration, ...Ex, ...OAuth) that the product
 * keeps through the mail server's web service. Mapped with a Mono dllmap in the extension
 * snap-in's .dll.config. The receive/failover connector installs are in jalribexad_connectors.c. */
